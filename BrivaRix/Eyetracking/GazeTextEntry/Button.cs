using System.Drawing;
using System.Diagnostics.Contracts;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Base for every key, special key and suggestion shown on the keyboard; colors and progress
    /// are mutated by the keyboard while drawing and during dwell feedback.
    /// </summary>
    public abstract class Button
    {

        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }

        /// <summary>
        /// [0,1]
        /// </summary>
        public double ProgressBarValue { get; set; }
        /// <summary>
        /// Color of the progress line or arc drawn while the gaze dwells on the button.
        /// </summary>
        public Color ProgressBarColor { get; set; }

        /// <summary>
        /// Relative width of the button, e.g. double the value means double width of the button.
        /// </summary>
        public double RelativeWidth { get; set; }

        /// <summary>
        /// Subclasses assign this field directly because the property setter is protected and
        /// Description may be overridden without a setter.
        /// </summary>
        protected string description;
        /// <summary>
        /// Text label of the button, default shown in upper left corner.
        /// </summary>
        public virtual string Description
        {
            get
            {
                return this.description; 
            }
            protected set
            {
                this.description = value;
            }
        }

        protected string altDescription;
        /// <summary>
        /// Alt text label of the button, default shown in upper right corner.
        /// </summary>
        public virtual string AltDescription
        {
            get
            {
                return this.altDescription; 
            }
            protected set
            {
                this.altDescription = value;
            }
        }

        /// <param name="description">If null or empty, default descrption are generated e.g. "Backspace" for Backspace button.</param>
        public Button(string description = null, string altDescription = null)
        {
            // Defaults apply until the keyboard constructor overwrites them from its settings.
            this.BackColor = Color.White;
            this.ForeColor = Color.Black;
            this.ProgressBarColor = Color.Navy;
            // A width of 1 is the unit against which all other button widths in a row are
            // measured.
            this.RelativeWidth = 1;
            this.description = description;
            this.altDescription = altDescription;
        }
    }
}
