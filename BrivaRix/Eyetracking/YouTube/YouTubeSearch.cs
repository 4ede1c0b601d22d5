using System.Collections.Generic;
using System.Linq;
using Google.Apis.Services;
using Google.Apis.YouTube.v3;
using Google.Apis.YouTube.v3.Data;

namespace BrivaRix.Eyetracking.YouTube
{
    /// <summary>
    /// Keyword search of YouTube videos through the YouTube Data API
    /// </summary>
    public static class YouTubeSearch
    {
        /// <summary>
        /// The videos found for the keywords, best first, at most maxResults of them; null without keywords
        /// </summary>
        public static List<SearchResult> Search(string query, int maxResults)
        {
            if (string.IsNullOrWhiteSpace(query)) return null;

            SearchResource.ListRequest request = CreateYouTubeService().Search.List("snippet");
            request.Q = query;
            request.Type = "video";
            request.MaxResults = maxResults;
            return request.Execute().Items.ToList();
        }

        internal static YouTubeService CreateYouTubeService()
        {
            return new YouTubeService(new BaseClientService.Initializer() { ApplicationName = "GazeYouTubePlayer" });
        }
    }
}
