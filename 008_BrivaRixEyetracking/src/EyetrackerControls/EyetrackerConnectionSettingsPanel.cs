using System;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.EyetrackerControls
{
    /// <summary>
    /// Lets the user choose the eye tracker type and its IP addresses and ports
    /// </summary>
    public class EyetrackerConnectionSettingsPanel : UserControl
    {
        public EyetrackerType EyetrackerType { get; set; }

        /// <summary>
        /// One live object whose values the panel's fields show and edit
        /// </summary>
        public EyetrackerConnectionSettings EyetrackerConnectionSettings { get { throw new NotImplementedException(); } }
    }
}
