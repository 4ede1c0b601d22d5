/*
 * Lists the gaze keyboard layouts as int-backed values, grouped in ranges that start at 0, 10 and
 * 20.
 */
using System.Windows.Forms;
using QuariLix.Settings;
using static QuariLix.Collections.Vocabulary;
    
namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public enum GazeKeyboardType : int
    {
        Qwerty = 0,
        DoubleQwerty = 1,
        QuickWriting = 2,
        EyeWrite = 3,
        TwoStep = 4,

        /// <summary>
        /// Starts the second group at 10, leaving 5 to 9 unassigned.
        /// </summary>
        Molecular = 10,
        Blob = 11,
        Circle = 12,

        ShortMessages = 20,
    }
}
