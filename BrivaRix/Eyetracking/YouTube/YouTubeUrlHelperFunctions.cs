namespace BrivaRix.Eyetracking.YouTube
{
    /// <summary>
    /// Addresses of YouTube videos
    /// </summary>
    public static class YouTubeUrlHelperFunctions
    {
        /// <summary>
        /// The watch address of a video, e.g. "https://www.youtube.com/watch?v=-9ESBUx-YXU"
        /// </summary>
        public static string GetFullYouTubeAddress(string videoId)
        {
            return "https://www.youtube.com/watch?v=" + videoId;
        }

        /// <summary>
        /// The id of the video at a watch address ("...watch?v=ID&amp;t=5" gives ID); a bare id is returned as it is
        /// </summary>
        public static string GetVideoId(string videoAddressOrId)
        {
            int start = videoAddressOrId.IndexOf("v=");
            if (start < 0) return videoAddressOrId;

            string id = videoAddressOrId.Substring(start + 2);
            int end = id.IndexOf('&');
            return end < 0 ? id : id.Substring(0, end);
        }
    }
}
