namespace BrivaRix.Eyetracking.YouTube
{
    /// <summary>
    /// Settings shared by the player forms
    /// </summary>
    public static class GazeInteractionSettings
    {
        /// <summary>
        /// Related-video tiles on one page of the column: 4, or 3 when the search button takes the place of the
        /// fourth (the settings window's "Search button visible", checked by default)
        /// </summary>
        public static int RelatedVideosPerScreen { get; set; } = 3;
    }
}
