/*
 * Holds every option for the gaze keyboard: colours, font, letter sets, suggestions, input
 * methods, voice feedback, dwell timing, eye choice and inactivity time. The Default property
 * builds a fresh populated instance on each read and applies the light palette through
 * SetDefaultColors. SetDarkColors can later replace that palette. The eyetracker is attached to an
 * instance at run time rather than stored with the other values.
 */
using System;
using System.Linq;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class GazeKeyboardSettings
    {
        /// <summary>
        /// Builds the 26 capitals A to Z from consecutive character codes starting at 'A'.
        /// </summary>
        static public readonly char[] DefaultLetters = Enumerable.Range((int)'A', 26).Select(i => (char)i).ToArray();
        /// <summary>
        /// The same alphabet without the vowels A, E, I, O, U and Y, which leaves 20 letters.
        /// </summary>
        static public readonly char[] DefaultSupervowelLetters = new char[] { 'B', 'C', 'D', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'Q', 'R', 'S', 'T', 'V', 'W', 'X', 'Z' };
        /// <summary>
        /// 35 letters: A to Z plus the Polish letters with diacritics, placed next to their base
        /// letters, with Ż and Ź at the end.
        /// </summary>
        static public readonly char[] DefaultPolishLetters = new char[] { 'A', 'Ą', 'B', 'C', 'Ć', 'D', 'E', 'Ę', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'Ł', 'M', 'N', 'Ń', 'O', 'Ó', 'P', 'Q', 'R', 'S', 'Ś', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', 'Ż', 'Ź' };
        /// <summary>
        /// The Polish set without A, Ą, E, Ę, I, O, Ó, U and Y, which leaves 26 letters.
        /// </summary>
        static public readonly char[] DefaultPolishSupervowelLetters = new char[] { 'B', 'C', 'Ć', 'D', 'F', 'G', 'H', 'J', 'K', 'L', 'Ł', 'M', 'N', 'Ń', 'P', 'Q', 'R', 'S', 'Ś', 'T', 'V', 'W', 'X', 'Z', 'Ż', 'Ź' };
        //injection of Eyetracker to the GazeKeyboard object
        [NonSerialized] //to allow serialization using JsonConvert
        public IEyetracker Eyetracker = null;

        public System.Drawing.Color BackgroundColor { get; set; }
        public double Opacity { get; set; }
        public bool HighlightVowels { get; set; }
        public System.Drawing.Color DefaultLetterColor { get; set; }
        public System.Drawing.Color DefaultRegionBackgroundColor { get; set; }
        public System.Drawing.Color VowelLetterColor { get; set; }
        public System.Drawing.Color VowelRegionBackgroundColor { get; set; }
        public System.Drawing.Color ActivatedLetterColor { get; set; }
        public System.Drawing.Color ActivatedRegionBackgroundColor { get; set; }
        public System.Drawing.Color ReactionLetterColor { get; set; }
        public System.Drawing.Color ReactionRegionBackgroundColor { get; set; }
        public System.Drawing.Color SuggestionTextColor { get; set; }
        public System.Drawing.Color SuggestionRegionBackgroundColor { get; set; }
        public System.Drawing.Color InactiveLetterColor { get; set; }
        public System.Drawing.Font BaseFont { get; set; }
        public char[] Letters { get; set; }

        //suggestions
        public bool SuggestionsEnabled { get; set; }
        public int NumberOfSuggestedLetters { get; set; }

        //special case for polish language
        public bool UseSupervowel { get; set; }
        //general
        public bool MouseAndTappingEnabled { get; set; }
        public bool HardwareKeyboardEnabled { get; set; }

        public bool VoiceFeedback { get; set; }
        //dwell settings
        public TimeSpan ActivationTime { get; set; }
        public TimeSpan DwellTime { get; set; }
        public bool UseAdaptiveAlgorithmForDwellTime { get; set; }
        public EyeSide EyeSide { get; set; }
        //inactivity time
        public TimeSpan InitialInactivityTime { get; set; }

        //factory
        public static GazeKeyboardSettings Default
        {
            get
            {
                // ActivationTime and VoiceFeedback are not set here, so they keep the type
                // defaults of TimeSpan.Zero and false.
                var settings = new GazeKeyboardSettings()
                {
                    Opacity = 0.9,
                    BaseFont = System.Drawing.SystemFonts.DefaultFont,
                    HighlightVowels = false,
                    Letters = DefaultLetters,
                    SuggestionsEnabled = false,
                    NumberOfSuggestedLetters = 4,
                    UseSupervowel = false,
                    Eyetracker = null,
                    DwellTime = TimeSpan.FromMilliseconds(500),
                    UseAdaptiveAlgorithmForDwellTime = false,
                    EyeSide = EyeSide.Both,
                    InitialInactivityTime = TimeSpan.FromSeconds(5),
                    MouseAndTappingEnabled = true,
                    HardwareKeyboardEnabled = true
                };
                // The initializer sets no colours, so this call is what fills all twelve colour
                // properties.
                settings.SetDefaultColors();
                return settings;
            }
        }

        /// <summary>
        /// Overwrites all twelve colour properties and leaves font, opacity and other options
        /// unchanged.
        /// </summary>
        public void SetDefaultColors()
        {
            BackgroundColor = System.Drawing.SystemColors.Control;
            DefaultLetterColor = System.Drawing.Color.Black;
            DefaultRegionBackgroundColor = System.Drawing.Color.White;
            VowelLetterColor = System.Drawing.Color.Maroon;
            VowelRegionBackgroundColor = System.Drawing.Color.White;
            ActivatedLetterColor = System.Drawing.Color.Navy;
            ActivatedRegionBackgroundColor = System.Drawing.Color.White;
            ReactionLetterColor = System.Drawing.Color.Blue;
            ReactionRegionBackgroundColor = System.Drawing.Color.White;
            SuggestionRegionBackgroundColor = System.Drawing.Color.White;
            SuggestionTextColor = System.Drawing.Color.DarkGreen;
            InactiveLetterColor = System.Drawing.SystemColors.GrayText;
        }
        /// <summary>
        /// Dark variant of the same twelve properties; three-argument FromArgb gives fully opaque
        /// colours, so region backgrounds are near-black tints.
        /// </summary>
        public void SetDarkColors()
        {
            BackgroundColor = System.Drawing.Color.Black;
            DefaultLetterColor = System.Drawing.Color.Lime;
            DefaultRegionBackgroundColor = System.Drawing.Color.FromArgb(10, 20, 10);
            VowelLetterColor = System.Drawing.Color.DarkOrange;
            VowelRegionBackgroundColor = System.Drawing.Color.FromArgb(20, 10, 0);
            ActivatedLetterColor = System.Drawing.Color.Yellow;
            ActivatedRegionBackgroundColor = System.Drawing.Color.FromArgb(20, 20, 5);
            ReactionLetterColor = System.Drawing.Color.White;
            ReactionRegionBackgroundColor = System.Drawing.Color.FromArgb(0, 0, 0);
            SuggestionRegionBackgroundColor = System.Drawing.Color.FromArgb(15, 30, 30);
            SuggestionTextColor = System.Drawing.Color.Cyan;
            InactiveLetterColor = System.Drawing.Color.Gray;
        }
    }
}
