/*
 * Color and progress-bar settings that a control exposes so that progress can be shown on it.
 */
using System.Drawing;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
  public interface IControlWithProgressBar
  {
    Color ForeColor { get; set; }
    Color BackColor { get; set; }
    double ProgressBarValue { get; set; }
    Color ProgressBarColor { get; set; }
    int ProgressBarWidth { get; set; }


  }
}
