using System;
using System.Drawing;
using BrivaRix.Geometry;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Represents the state of keyboard. This includes the state of checkboxes 'shift', 'caps lock' and 'alt'.
    /// </summary>
    public class GazeKeyboardState
    {
        /// <summary>
        /// Determines if typed letters are big (capital).
        /// </summary>
        public bool Shift;

        /// <summary>
        /// Determines if typed letters are big (capital).
        /// </summary>
        public bool CapsLock;

        /// <summary>
        /// Determines if keyboard displays secondary characters.
        /// </summary>
        public bool Alt;

        /// <summary>
        /// Determines if keyboard keys are disabled.
        /// </summary>
        public bool Inactive;

        /// <summary>
        /// Default state (all properties have default values).
        /// </summary>
        public static GazeKeyboardState Default { get { return new GazeKeyboardState(); } }
    }

    /// <summary>
    /// Provides very basic features of a gaze controlled keyboard.
    /// </summary>
    public abstract class BaseGazeKeyboard : BaseTextEntry, IGazeKeyboard
    {
        /// <summary>
        /// A fresh instance per keyboard, since Default builds a new object on each read; a shared
        /// one would let keyboards change each other's flags.
        /// </summary>
        protected GazeKeyboardState state = GazeKeyboardState.Default;

        public GazeKeyboardSettings Settings { get; private set; }

        /// <summary>
        /// Creates a new instance of keyboard with the given settings.
        /// </summary>
        public BaseGazeKeyboard(GazeKeyboardSettings settings)
        {
            Settings = settings;

            // With a zero or negative delay the keys start active and the timer is never started.
            if (settings.InitialInactivityTime > TimeSpan.Zero)
            {
                state.Inactive = true;
                // The cast to int drops any fraction of a millisecond, so 1.5 ms gives an interval
                // of 1.
                initialActivationTimer.Interval = (int)settings.InitialInactivityTime.TotalMilliseconds;
                initialActivationTimer.Tick += initialActivationTimer_Tick;
                initialActivationTimer.Start();
            }
        }

        private System.Windows.Forms.Timer initialActivationTimer = new System.Windows.Forms.Timer();
        private void initialActivationTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the tick runs only once; a Forms timer repeats until stopped.
            initialActivationTimer.Stop();
            state.Inactive = false;
            // Keys change look when they become active, so the host is asked to repaint.
            this.onRedrawRequired();
        }        

        public abstract void DrawKeyboard(Graphics g, System.Drawing.Rectangle area);
        public abstract void MouseClicked(System.Drawing.Point location);

        public event EventHandler RedrawRequired;
        protected void onRedrawRequired()
        {
            if (this.RedrawRequired != null) this.RedrawRequired(this, new EventArgs());
        }

        public event EventHandler ClosingRequired;
        protected void onClosingRequired()
        {
            if (this.ClosingRequired != null) this.ClosingRequired(this, new EventArgs());
        }

        public virtual bool FullScreenOnly { get; set; }

        private bool enabled = true;
        public virtual bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                // The event fires only on a real change; setting the same value again raises
                // nothing.
                bool fireEvent = (value != this.enabled);
                this.enabled = value;
                if (fireEvent)
                    this.onEnabledChanged();
            }
        }

        public virtual bool KeyboardVisible { get; set; }

        public event EventHandler EnabledChanged;
        protected void onEnabledChanged()
        {
            if (this.EnabledChanged != null) this.EnabledChanged(this, new EventArgs());
        }

        public static bool IsVowel(char letter)
        {
            return QuariLix.TextHelper.IsVowel(letter);
        }

        protected override void addChar(char c)
        {
            if (Enabled)
            {
                // Lowering first means a capital passed in is still typed small unless shift or
                // caps lock is on.
                c = char.ToLower(c);
                if (this.state.Shift || this.state.CapsLock)
                {
                    c = char.ToUpperInvariant(c);
                }
                base.addChar(c);
                // Shift lasts for one letter, while caps lock stays on until changed.
                this.state.Shift = false;
                this.state.Alt = false;
            }
        }

        protected static BrivaRix.Geometry.Point toGeometryPoint(System.Drawing.PointF drawingPoint)
        {
            // Casting truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
            return new BrivaRix.Geometry.Point((int)drawingPoint.X, (int)drawingPoint.Y);
        }
    }
}
