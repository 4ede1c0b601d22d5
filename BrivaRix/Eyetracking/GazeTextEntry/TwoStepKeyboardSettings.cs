using System.Windows.Forms;
using static QuariLix.Collections.Vocabulary;
using BrivaRix.Geometry;
namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class TwoStepKeyboardSettings
    {
        /// <summary>
        /// Keyboards position of suggestions panel.
        /// </summary>
        public enum SuggestionsPanelPosition
        {
            Above,
            Below
        }

        /// <summary>
        /// Number of buttons used in first step of typing on this type of keyboard.
        /// </summary>
        public enum _NumberOfFirstStepButtons : byte
        {
            /// <summary>
            /// Values equal the button count, so casting to a number gives how many buttons there
            /// are.
            /// </summary>
            Four = 4,
            Six = 6,
            Eight = 8
        }


        /// <summary>
        /// Number of buttons used in the first step of typing.
        /// </summary>
        public _NumberOfFirstStepButtons NumberOfFirstStepButtons = _NumberOfFirstStepButtons.Eight;

        /// <summary>
        /// The spacing between the buttons defined as the relative distance to the button size.
        /// </summary>
        public double RelativeSpacing = 0.075; //7.5% spacing as default

        /// <summary>
        /// If true, keyboard will display the progress bars based on the results provided by
        /// eye tracking analyzer for each button.
        /// </summary>
        public bool ShowButtonProgressBars = true;

        /// <summary>
        /// If true, the keyboard will display capital letters.
        /// </summary>
        public bool CapitalLetters = true;

        /// <summary>
        /// If true, the keyboard will include also the digits.
        /// </summary>
        public bool IncludeDigits = false;

        /// <summary>
        /// Relative size of the suggestions panel in relation to the keypad height.
        /// </summary>
        public double SuggestionsBarRelativeSize = 0.3;
        
                
        /// <summary>
        /// Defines how many suggestions should be displayed 
        /// </summary>
        public int NumberOfSuggestions = 4;

        /// <summary>
        /// The position of the suggestion panel
        /// </summary>
        public SuggestionsPanelPosition SuggestionsPosition { get; set; }

        /// <summary>
        /// A plain constructor leaves SuggestionsPosition at its enum default, Above; Default sets
        /// it explicitly.
        /// </summary>
        public TwoStepKeyboardSettings()
        {
            
        }

        /// <summary>
        /// Returns default keyboard settings.
        /// </summary>
        public static TwoStepKeyboardSettings Default
        {
            // Each access returns a new instance, so changing it never affects other callers.
            get
            {
                TwoStepKeyboardSettings settings = new TwoStepKeyboardSettings();
                settings.SuggestionsPosition = SuggestionsPanelPosition.Above;
                return settings;
            }
        }

    }
}
