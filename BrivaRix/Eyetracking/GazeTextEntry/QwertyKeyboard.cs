/*
 * Two ready-made dwell-time keyboards that differ only in the layout type handed to
 * ButtonsKeyboardSettings and in their provider name.
 */
using BrivaRix.Eyetracking;
using static QuariLix.Collections.Vocabulary;

namespace BrivaRix.Eyetracking.GazeTextEntry
{ 
#region Keyboards
	public class QwertyKeyboard : DwellTimeButtonKeyboard 
	{
        public QwertyKeyboard(GazeKeyboardSettings settings, GazeSmoothingFilter filter, SearchMethod searchMethod, LevenshteinSearchingSettings levensteinSearchingSettings, System.Windows.Forms.Control container) 
            : base(settings, filter, new ButtonsKeyboardSettings(ButtonsLayoutType.Qwerty), searchMethod, levensteinSearchingSettings, container)
        {
            // Runs after the base constructors, so this name replaces the ones they assign.
            this.TextProviderName = "Dwell-time Qwerty Keyboard";
        }
	}

    public class DvorakKeyboard : DwellTimeButtonKeyboard
    {
        public DvorakKeyboard(GazeKeyboardSettings settings, GazeSmoothingFilter filter, SearchMethod searchMethod, LevenshteinSearchingSettings levensteinSearchingSettings, System.Windows.Forms.Control container)
            : base(settings, filter, new ButtonsKeyboardSettings(ButtonsLayoutType.Dvorak), searchMethod, levensteinSearchingSettings, container)
        {
            // Replaces the base names the same way the Qwerty keyboard does.
            this.TextProviderName = "Dwell-time Dvorak Keyboard";
        }
    }
#endregion
}
