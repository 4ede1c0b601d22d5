// Stand-in: the data classes of the YouTube Data API v3 client library (see YouTubeService.cs), with only the
// members that the player reads.
using System.Collections.Generic;

namespace Google.Apis.YouTube.v3.Data
{
    public class SearchListResponse
    {
        public IList<SearchResult> Items { get; set; }
    }

    public class SearchResult
    {
        public ResourceId Id { get; set; }

        public SearchResultSnippet Snippet { get; set; }
    }

    public class ResourceId
    {
        public string VideoId { get; set; }
    }

    public class SearchResultSnippet
    {
        public string Title { get; set; }

        public string ChannelTitle { get; set; }

        public ThumbnailDetails Thumbnails { get; set; }
    }

    public class ThumbnailDetails
    {
        /// <summary>The 320x180 thumbnail</summary>
        public Thumbnail Medium { get; set; }
    }

    public class Thumbnail
    {
        public string Url { get; set; }
    }

    public class VideoListResponse
    {
        public IList<Video> Items { get; set; }
    }

    public class Video
    {
        public VideoSnippet Snippet { get; set; }

        public VideoContentDetails ContentDetails { get; set; }
    }

    public class VideoSnippet
    {
        public string Title { get; set; }
    }

    public class VideoContentDetails
    {
        /// <summary>The length of the video, ISO 8601, e.g. "PT4M13S"</summary>
        public string Duration { get; set; }
    }
}
