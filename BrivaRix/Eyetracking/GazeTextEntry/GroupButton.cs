/*
 * A Button holding an array of letters; both base constructor arguments are null.
 */
using System.Windows.Forms;
namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class GroupButton:Button
    {
        public char[] Letters;

        public GroupButton()
            : base(null, null)
        {
        }
    }
}
