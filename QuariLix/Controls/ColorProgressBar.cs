/*
 * A horizontal progress bar drawn by hand, with a colour gradient and optional tick marks above,
 * below or on both sides. Value is clamped into the Minimum–Maximum range and raises ValueChanged
 * when it changes. Every paint computes the frame from the control's size and the tick settings,
 * fills one vertical line per pixel column up to the current fraction, and colours each column by
 * interpolating between ColorBegin and ColorEnd according to its x position. Unless Smooth is set,
 * regular two-pixel gaps split the bar into blocks. Every appearance setter and every resize
 * forces a repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuariLix.Controls
{
    public class ColorProgressBar : UserControl
    {
        public ColorProgressBar()
        {
            //
            // domyślny konstruktor
            //
            InitializeComponent();

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        // zdarzenie Paint
        private void ColorProgressBar_Paint( object sender, PaintEventArgs e )
        {
            // The background is taken from the parent on each paint, so it follows the parent's
            // colour.
            BackColor = Parent.BackColor;

            int y1, y2, x1, x2;
            // rysuje ramkę wokół komponentu
            y1 = 0;
            y2 = Height - 1;
            x1 = 0;
            x2 = Width - 1;
            // Each side that carries ticks gives up TickLength + 4 pixels of height to them; the
            // bar frame sits between those strips.
            int margin = TickLength + 4;

            if( TickStyle == TickStyle.TopLeft || TickStyle == TickStyle.Both )
                y1 += margin;

            if( TickStyle == TickStyle.BottomRight || TickStyle == TickStyle.Both )
                y2 -= margin;

            Pen darkPen, lightPen;
            darkPen = SystemPens.ControlDark;
            lightPen = SystemPens.ControlLightLight;
            // Dark lines on the left and top and light lines on the right and bottom give a sunken
            // 3D frame.
            e.Graphics.DrawLine( darkPen, x1, y2, x1, y1 );
            e.Graphics.DrawLine( darkPen, x1, y1, x2, y1 );
            e.Graphics.DrawLine( lightPen, x2, y1, x2, y2 );
            e.Graphics.DrawLine( lightPen, x2, y2, x1, y2 );

            Bitmap bitmap;
            bitmap = new Bitmap( Width, Height );

            {
                // rysuje pasek postępu
                BackColor = Parent.BackColor;

                int smoothLineNum;

                // Period of the block pattern in pixels, tied to the height. For example, a height
                // of 23 gives 15.
                smoothLineNum = 2 * Height / 3;

                // oblicza ile pixeli będzie paska postępu
                double relativeValue;
                relativeValue = 0.0;
                if( Maximum > Minimum )
                    relativeValue = ( double )( Value - Minimum ) / ( double )( Maximum - Minimum );
                // Minimum and Maximum setters here do not re-clamp Value, so Value can fall
                // outside a narrowed range; these checks pin the fraction to 0..1 instead.
                if( Value < Minimum )
                    relativeValue = 0.0;
                if( Value > Maximum )
                    relativeValue = 1.0;
                int pixelNum;
                // Columns start at x = 2 inside the frame. For example, width 100, range 0..100
                // and Value 50 give Math.Round(0.5 * 95) = 48 columns, covering x = 2 to 49.
                pixelNum = ( int )Math.Round( relativeValue * ( Width - 4 - 1 ) );

                // rysuje pasek postępu
                for( int x = 2; x < 2 + pixelNum; ++x )
                {
                    // In block mode a column is skipped when x % period is 1 or 2. With a period
                    // of 15, columns 16, 17, 31, 32 and so on stay empty, which splits the bar.
                    if( Smooth ||
                        x % smoothLineNum <= 0 ||
                        x % smoothLineNum >= 3 )
                        e.Graphics.DrawLine( new Pen( ObliczKolor( x ) ), x, y1 + 2, x, y2 - 2 - 1 );
                }

                // rysuje znaczniki
                for( float x = Minimum; x <= Maximum && TickFrequency > 0; x += TickFrequency )
                {
                    double relativeX;
                    // Maps the tick value onto Width - 6 pixels and rounds to a whole pixel. For
                    // example, width 100, range 0..100 and tick 10 give round(9.4) = 9, drawn at x
                    // = 11.
                    relativeX = ( int )Math.Round( ( double )( x - Minimum ) / ( Maximum - Minimum ) * ( Width - 4 - 2 ) );

                    float xPosition;
                    xPosition = ( float )( 2.0 + relativeX );
                    if( TickStyle == TickStyle.TopLeft || TickStyle == TickStyle.Both )
                        e.Graphics.DrawLine( new Pen( TickColor ), xPosition, 0 + 5, xPosition, y1 - 4 - 1 );
                    if( TickStyle == TickStyle.BottomRight || TickStyle == TickStyle.Both )
                        e.Graphics.DrawLine( new Pen( TickColor ), xPosition, y2 + 4 + 1, xPosition, Height - 2 - 3 );
                }
            }
        }

        // metody
        private Color ObliczKolor( int i )
        {
            // The column index is clamped to 0..Width, so the result stays between the two end
            // colours.
            if( i < 0 ) i = 0;
            if( i > Width ) i = Width;

            // Linear interpolation per channel with integer division, which truncates toward zero.
            // Yellow to red over a width of 100 at i = 50 gives G = 255 + (50 * -255) / 100 = 255
            // - 127 = 128, that is (255,128,0). Alpha is always 255.
            return Color.FromArgb(
                ColorBegin.R + ( i * ( ColorEnd.R - ColorBegin.R ) ) / Width,
                ColorBegin.G + ( i * ( ColorEnd.G - ColorBegin.G ) ) / Width,
                ColorBegin.B + ( i * ( ColorEnd.B - ColorBegin.B ) ) / Width );
        }

        // zdarzenia
        public class ValueChangedEventArgs : EventArgs
        {
            public int Value;
        }
        public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Zachodzi w przypadku zmiany własności Value.")]
        public event ValueChangedEventHandler ValueChanged;
        /// <summary>
        /// The sender argument is ignored and this control is passed instead.
        /// </summary>
        protected virtual void onValueChanged(object sender, int value)
        {
            if( ValueChanged != null )
            {
                ValueChanged( this, new ValueChangedEventArgs{Value = value} );
            }
        }

        // własności
        private int maximum = 100; // default 100
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Górna granica zakresu wartości, jakie mogą być prezentowane przez komponent.")]
        public int Maximum
        {
            get { return maximum; }
            set 
            {
                // Maximum cannot drop below Minimum, so the range never inverts; Value itself is
                // left untouched.
                if( value < minimum ) value = minimum;
                maximum = value;
                Refresh(); 
            }
        }

        private int minimum; // default 0
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Dolna granica zakresu wartości, jakie mogą być prezentowane przez komponent.")]
        public int Minimum
        {
            get { return minimum; }
            set 
            {
                if( value > maximum ) value = maximum;
                minimum = value;
                Refresh(); 
            }
        }

        private int value;
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Wartość prezentowana przez komponent.")]
        public int Value
        {
            get { return this.value; }
            set
            {
                // sprawdza poprawność parametrów
                if( value < minimum ) value = minimum;
                if( value > maximum ) value = maximum;

                // aktualizuje wartość i wyświetla
                if( this.value != value )
                {
                    this.value = value;
                    onValueChanged(this, value);
                    Refresh();
                } // if( this.value != value )
            }
        }

        private int step = 10;
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Wielkość, o którą zwiększana jest własność Value przez metodę PerformStep().")]
        public int Step
        {
            get { return step; }
            // The step is used only by PerformStep, so changing it does not repaint.
            set { step = value; }
        }

        private Color colorBegin = Color.Yellow;
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Pierwszy kolor wyznaczający gradient barw widoczny na pasku postępu.")]
        public Color ColorBegin
        {
            get { return colorBegin; }
            set
            {
                colorBegin = value;
                Refresh();
            }
        }

        private Color colorEnd = Color.Red;
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Drugi kolor wyznaczający gradient barw widoczny na pasku postępu.")]
        public Color ColorEnd
        {
            get { return colorEnd; }
            set
            {
                colorEnd = value;
                Refresh();
            }
        }

        private bool smooth;
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Jeżeli wartość ta równa jest true, pasek jest gładki.")]
        public bool Smooth
        {
            get { return smooth; }
            set
            {
                smooth = value;
                Refresh();
            }
        }

        private TickStyle tickStyle = TickStyle.BottomRight;
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Określa miejsce pokazywania znaczników.")]
        public TickStyle TickStyle
        {
            get { return tickStyle; }
            set
            {
                tickStyle = value;
                Refresh();
            }
        }

        private float tickFrequency = 10;
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Określa częstość znaczników.")]
        public float TickFrequency
        {
            get { return tickFrequency; }
            set
            {
                tickFrequency = value;
                Refresh();
            }
        }

        int tickLength = 10;
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Określa długość znaczników.")]
        public int TickLength
        {
            get { return tickLength; }
            set
            {
                tickLength = value;
                Refresh();
            }
        }

        private Color tickColor = SystemColors.ControlDark;
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Określa kolor znaczników.")]
        public Color TickColor
        {
            get { return tickColor; }
            set
            {
                tickColor = value;
                Refresh();
            }
        }

        // metody
        public void PerformStep()
        {
            // Goes through the Value setter, so repeated steps stop at Maximum. A negative Step
            // counts down and stops at Minimum. Once the bar is pinned at a limit, ValueChanged is
            // no longer raised.
            Value += Step;
        }

        /// <summary>
        /// Frame size, column count, block period and tick positions all come from the current
        /// size, so any resize needs a full repaint.
        /// </summary>
        private void ColorProgressBar_Resize(object sender, EventArgs e)
        {
            Refresh();
        }

        // np. kontrolki
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ColorProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ColorProgressBar";
            this.Size = new System.Drawing.Size(100, 23);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ColorProgressBar_Paint);
            this.Resize += new System.EventHandler(this.ColorProgressBar_Resize);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
