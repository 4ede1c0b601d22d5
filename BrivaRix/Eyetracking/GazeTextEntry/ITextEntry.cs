namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Text entry any keyboard or host can use alike.
    /// </summary>
    public interface ITextEntry
    {
        string TextProviderName { get; } //like in the title bar of the opened window: Notepad, Wordpad
        /// <summary>
        /// Read-only to callers; only the entry moves the cursor.
        /// </summary>
        int CursorPosition { get; }
        string Text { get; set; }
        void Clear(); //shortcut to Text = ""

        bool VoiceFeedback { get; set; }
        event TextChangedEventHandler TextChanged;
    }
}
