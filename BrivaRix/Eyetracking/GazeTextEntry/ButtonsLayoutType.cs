/*
 * Lists the ten named button layouts: plain Qwerty, Polish Qwerty variants with or without Shift
 * or a supervowel key, Alphabetic, Dvorak, Colemak and Workman.
 */
using System.Windows.Forms;
using BrivaRix.Geometry.WindowsForms;
using BrivaRix.Geometry;
using static QuariLix.Collections.Vocabulary;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public enum ButtonsLayoutType { Qwerty, QwertySupervowel, QwertyPolish, QwertyPolishNoShift, QwertyPolishSupervowel, QwertyPolishSupervowelNoShift, Alphabetic, Dvorak, Colemak, Workman}
}
