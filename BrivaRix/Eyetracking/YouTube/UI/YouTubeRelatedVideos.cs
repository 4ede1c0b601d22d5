using Google.Apis.YouTube.v3;
using Google.Apis.YouTube.v3.Data;

namespace BrivaRix.Eyetracking.YouTube.UI
{
    /// <summary>
    /// The videos related to the current one, and the titles of videos, from the YouTube Data API. Videos are
    /// given by their watch address or by their bare id.
    /// </summary>
    public class YouTubeRelatedVideos
    {
        /// <summary>
        /// The videos fetched by the last UpdateRelatedVideosStructure, best first
        /// </summary>
        public SearchListResponse RelatedVideos { get; private set; }

        public void UpdateRelatedVideosStructure(string videoAddressOrId, int numberOfRelatedVideos)
        {
            SearchResource.ListRequest request = YouTubeSearch.CreateYouTubeService().Search.List("snippet");
            request.RelatedToVideoId = YouTubeUrlHelperFunctions.GetVideoId(videoAddressOrId);
            request.Type = "video";
            request.MaxResults = numberOfRelatedVideos;
            RelatedVideos = request.Execute();
        }

        /// <summary>
        /// The title of the video, or an empty text when there is no such video
        /// </summary>
        public static string GetNewVideoTitle(string videoAddressOrId)
        {
            VideosResource.ListRequest request = YouTubeSearch.CreateYouTubeService().Videos.List("snippet");
            request.Id = YouTubeUrlHelperFunctions.GetVideoId(videoAddressOrId);
            VideoListResponse response = request.Execute();
            return response.Items.Count > 0 ? response.Items[0].Snippet.Title : "";
        }
    }
}
