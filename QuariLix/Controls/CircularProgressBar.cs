/*
 * A circular progress ring for WinForms that repaints itself from Minimum, Maximum and Value. Each
 * paint first copies the visible sibling controls that lie behind it into the graphics, then
 * redraws a private bitmap of the ring and draws that bitmap on top. The bitmap is cleared to a
 * key colour that is made transparent, so only the ring shows over the copied background. The
 * bitmap is reallocated on every resize, and moving the control or resizing its parent forces a
 * repaint, because the copied background depends on position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuariLix.Controls
{
    public class CircularProgressBar : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first because it wires the Load, Paint, Move and Resize
        /// handlers; the direct Resize call at the end then allocates the first bitmap, since no
        /// Resize event has fired yet.
        /// </summary>
        public CircularProgressBar()
        {
            InitializeComponent();

            // Double buffering plus user painting means the whole control is drawn in
            // CircularProgressBar_Paint, without a separate background erase pass.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            
            // ustawia parametry domyślne
            BackColor = SystemColors.Control;
            
            // aktualizuje
            CircularProgressBar_Resize(this, EventArgs.Empty);
        }

        // własności

        private int maximum = 100; 
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Górna granica zakresu wartości, jakie mogą być prezentowane przez komponent.")]
        public int Maximum
        {
            get { return maximum; }
            set
            {
                // Maximum is never set below Minimum, so the range can shrink to a single value
                // but never invert. Value is clamped into the new range.
                if( value < minimum ) value = minimum;
                maximum = value;
                // Reassigning the stored value through the Value setter clamps it into the new
                // range; ValueChanged is raised only if clamping actually moves it.
                Value = this.value;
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
                // Minimum is never raised above Maximum, mirroring the Maximum setter. Value is
                // clamped into the new range here too.
                if( value > maximum ) value = maximum;
                minimum = value;
                // Same re-clamp as in Maximum: for example, raising Minimum to 30 while Value is
                // 10 moves Value to 30 and raises ValueChanged.
                Value = this.value;
                Refresh();
            }
        }

        private int value;
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Wartość prezentowana przez komponent.")]
        public int Value
        {
            get { return this.value; }
            // Out-of-range input is clamped rather than rejected. Assigning the current value
            // raises no event and does not repaint, and listeners are notified before the repaint.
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

        private bool borderVisible = true;
        /// <summary>
        /// This and the following appearance setters accept any value without checking it and
        /// repaint at once. Sizes that leave no room are handled in updateBitmap by skipping the
        /// shapes that would have a non-positive width or height.
        /// </summary>
        public bool BorderVisible
        {
            get { return borderVisible; }
            set
            {
                borderVisible = value;
                Refresh();
            }
        }
        
        /// <summary>
        /// The border margin is the gap between the border ellipse and the bar; when BorderVisible
        /// is false this gap is also dropped.
        /// </summary>
        private int borderMargin = 5;
        public int BorderMargin
        {
            get { return borderMargin; }
            set
            {
                borderMargin = value;
                Refresh();
            }
        }

        private int borderWidth = 1;
        public int BorderWidth
        {
            get { return borderWidth; }
            set
            {
                borderWidth = value;
                Refresh();
            }
        }

        private Color borderColor = SystemColors.ControlDark;
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                Refresh();
            }
        }

        private Color barColor = SystemColors.Highlight;
        public Color BarColor
        {
            get { return barColor; }
            set
            {
                barColor = value;
                Refresh();
            }
        }

        private int barWidth = 20;
        public int BarWidth
        {
            get { return barWidth; }
            set
            {
                barWidth = value;
                Refresh();
            }
        }

        private bool innerCircleVisible;
        public bool InnerCircleVisible
        {
            get { return innerCircleVisible; }
            set
            {
                innerCircleVisible = value;
                Refresh();
            }
        }

        private int innerCircleMargin = 10;
        public int InnerCircleMargin
        {
            get { return innerCircleMargin; }
            set
            {
                innerCircleMargin = value;
                Refresh();
            }
        }

        private int innerCircleWidth = 1;
        public int InnerCircleWidth
        {
            get { return innerCircleWidth; }
            set
            {
                innerCircleWidth = value;
                Refresh();
            }
        }

        private Color innerCircleColor = SystemColors.ControlDark;
        public Color InnerCircleColor
        {
            get { return innerCircleColor; }
            set
            {
                innerCircleColor = value;
                Refresh();
            }
        }

        // metody

        private float percent
        {
            get
            {
                // This is a percentage from 0 to 100, e.g. Min 0, Max 200, Value 50 gives 25. When
                // Maximum equals Minimum it stays 0 instead of dividing by zero.
                return Maximum > Minimum ? 100.0F * ( Value - Minimum ) / ( Maximum - Minimum ) : 0.0F;
            }
        }

        /// <summary>
        /// Maps the 0–100 percent onto degrees for FillPie. For example, 25 percent gives 90, a
        /// quarter turn.
        /// </summary>
        public float sweepAngle
        {
            get
            {
                return 3.6F * percent;
            }
        }

        /// <summary>
        /// Imitates transparency by painting the siblings that sit behind this control into its own
        /// graphics. A later index in the parent's collection means further back in z-order, so the
        /// loop runs from the back-most sibling toward this one and nearer siblings overwrite
        /// farther ones.
        /// </summary>
        protected void paintBackground( Graphics g )
        {
            if( Parent != null )
            {
                int i, index;
                index = Parent.Controls.GetChildIndex(this);
                for( i = Parent.Controls.Count - 1; i > index; --i )
                {
                    Control c;
                    c = Parent.Controls[i];
                    // Only visible siblings whose bounds overlap this control can show through, so
                    // the rest are skipped.
                    if( c.Bounds.IntersectsWith(Bounds) && c.Visible )
                    {
                        Bitmap bmp;

                        bmp = new Bitmap( c.Width, c.Height, g );
                        
                        c.DrawToBitmap( bmp, c.ClientRectangle );
                        
                        // Shifts the origin so the sibling's snapshot lands where that sibling
                        // sits relative to this control. The opposite translation below restores
                        // the transform for the next sibling and for the later DrawImage.
                        g.TranslateTransform( c.Left - Left, c.Top - Top );
                        
                        g.DrawImageUnscaled( bmp, Point.Empty );
                        
                        g.TranslateTransform( Left - c.Left, Top - c.Top );
                        
                        bmp.Dispose();
                    } // if
                } // for( i = Parent.Controls.Count - 1; i > index; --i )
            } // if( Parent != null )
        }

        Bitmap bitmapProgressBar = null;
        /// <summary>
        /// Key colour for everything that should not be part of the ring; MakeTransparent at the
        /// end of updateBitmap turns it transparent.
        /// </summary>
        Color transparentColor = Color.Magenta;
        /// <summary>
        /// Rebuilds the ring as nested rectangles, each inset from the one before, and stops at the
        /// first one that becomes empty. For a 100×100 client with border 1, margin 5 and bar 20,
        /// the rectangles are: rect (1,1,98,98), outer (6,6,88,88), the transparent hole
        /// (26,26,48,48), and the inner border (31,31,38,38). With the inner circle shown and a
        /// margin of 10, the inner circle is (41,41,18,18).
        /// </summary>
        private void updateBitmap()
        {
            int b;
            Rectangle rect;
            Graphics g;
            
            // rysuje obiekty
            g = Graphics.FromImage( bitmapProgressBar );
            // Clearing to the key colour wipes the previous frame, so shrinking the sweep leaves
            // no leftover pie.
            g.Clear( transparentColor );

            // marginesy
            b = BorderVisible ? BorderWidth : 0;
            rect = new Rectangle(b,b,ClientSize.Width-2*b,ClientSize.Height-2*b);

            if( rect.Width > 0 && rect.Height > 0 )
            {
                // narysuj najbardziej zewnętrzny obrys
                Pen borderPen;
                borderPen = new Pen( BorderColor, BorderWidth );
                if( BorderVisible )
                {
                    g.DrawEllipse( borderPen, rect );
                }

                // marginesy
                int m;
                m = BorderVisible ? BorderMargin : 0;

                // najbardziej zewnętrzny obrys paska postępu
                float startAngle;
                // GDI+ measures angles clockwise from 3 o'clock, so -90 starts the pie at 12
                // o'clock and it grows clockwise.
                startAngle = -90.0F;
                Rectangle outerPogressCircle;
                outerPogressCircle = new Rectangle(rect.Left+m,rect.Top+m,rect.Width-2*m,rect.Height-2*m);
                
                if( outerPogressCircle.Width > 0 && outerPogressCircle.Height > 0 )
                {
                    // wypełnij pasek postępu
                    Brush brush;
                    brush = new SolidBrush( BarColor );
                    // The bar is drawn as a full pie slice; punching the hole below turns it into
                    // a ring BarWidth pixels thick.
                    g.FillPie( brush, outerPogressCircle, startAngle, sweepAngle );
                    brush.Dispose();

                    // najbardziej zewnętrzny obrys okręgu wewnątrz paska postępu
                    Rectangle innerPogressCircle;
                    innerPogressCircle = new Rectangle(
                        outerPogressCircle.Left + BarWidth,
                        outerPogressCircle.Top + BarWidth,
                        outerPogressCircle.Width - 2 * BarWidth,
                        outerPogressCircle.Height - 2 * BarWidth);
                    
                    if( innerPogressCircle.Width > 0 && innerPogressCircle.Height > 0 )
                    {
                        // wypełnij okrąg wewnątrz paska transparentnym kolorem
                        Brush transparentBrush;
                        transparentBrush = new SolidBrush( transparentColor );
                        // Filling with the key colour, rather than leaving the area alone, erases
                        // the centre of the pie so it becomes transparent.
                        g.FillEllipse( transparentBrush, innerPogressCircle );
                        transparentBrush.Dispose();

                        // najbardziej wewnętrzny obrys paska postępu
                        Rectangle mostInnerPogressCircle;
                        mostInnerPogressCircle = new Rectangle(
                            innerPogressCircle.Left + m,
                            innerPogressCircle.Top + m,
                            innerPogressCircle.Width - 2 * m,
                            innerPogressCircle.Height - 2 * m);
                    
                        if( mostInnerPogressCircle.Width > 0 && mostInnerPogressCircle.Height > 0 )
                        {
                            // narysuj bardziej wewnętrzny obrys okręgu paska postępu
                            if( BorderVisible )
                            {
                                g.DrawEllipse( borderPen, mostInnerPogressCircle );
                            }

                            // narysuj opcjonalny okrąg wewnątrz paska postępu
                            if( InnerCircleVisible )
                            {
                                Rectangle innerCircle;
                                innerCircle = new Rectangle(
                                    mostInnerPogressCircle.Left + InnerCircleMargin,
                                    mostInnerPogressCircle.Top + InnerCircleMargin,
                                    mostInnerPogressCircle.Width - 2 * InnerCircleMargin,
                                    mostInnerPogressCircle.Height - 2 * InnerCircleMargin);

                                if( innerCircle.Width > 0 && innerCircle.Height > 0 )
                                {
                                    Pen innerCirclePen;
                                    innerCirclePen = new Pen( InnerCircleColor, InnerCircleWidth );
                                    g.DrawEllipse( innerCirclePen, innerCircle );
                                    innerCirclePen.Dispose();
                                }
                            } // narysuj opcjonalny okrąg wewnątrz paska postępu
                        }
                    }
                }
                borderPen.Dispose();
            } // if( rect.Width > 0 && rect.Height > 0 )

            g.Dispose();
            bitmapProgressBar.MakeTransparent( transparentColor );
        }
        /// <summary>
        /// Nothing is drawn while the bitmap is null, which happens when the control has zero width
        /// or height. The order of steps matters: the background copy must come first, because the
        /// ring bitmap is composited over it.
        /// </summary>
        private void CircularProgressBar_Paint(object sender, PaintEventArgs e)
        {
            if( bitmapProgressBar != null )
            {
                Graphics g;
                g = e.Graphics;
                
                // narysuj kopię kontrolek znajdujących się za tą kontrolką
                paintBackground(g);

                // aktualizuje zawartość tej kontrolki
                updateBitmap();

                // przenosi tę kontrolkę (na zapisanym bitmapie) do końcowego obrazu
                g.DrawImage( bitmapProgressBar, 0, 0 );
            }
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
        /// The sender argument is ignored; the event is always raised with this control as sender,
        /// and a new args object is created for each change.
        /// </summary>
        protected virtual void onValueChanged(object sender, int value)
        {
            if( ValueChanged != null )
            {
                ValueChanged( this, new ValueChangedEventArgs{Value = value} );
            }
        }

        /// <summary>
        /// The old bitmap is disposed before it is replaced. It is set to null rather than created
        /// for a zero size, because Bitmap cannot have a zero dimension, and Paint checks for that
        /// null.
        /// </summary>
        private void CircularProgressBar_Resize(object sender, EventArgs e)
        {
            // aktualizuje bitmap tak by miał rozmiar wielkości dostępnej przestrzeni na kontrolkę
            if( bitmapProgressBar != null ) bitmapProgressBar.Dispose();
            if( Width > 0 && Height > 0 )
            {
                bitmapProgressBar = new Bitmap( Width, Height );
            }
            else
            {
                bitmapProgressBar = null;
            }
            Refresh();
        }
        
        /// <summary>
        /// Also handles Parent.Resize, which is subscribed in Load, because the copied background
        /// changes whenever the control or its parent moves or resizes.
        /// </summary>
        private void CircularProgressBar_Move(object sender, EventArgs e)
        {
            Refresh();
        }

        private void CircularProgressBar_Load(object sender, EventArgs e)
        {
            // Uses Parent, which is set by the time Load fires. Resizing the parent can shift
            // siblings behind this control, so it triggers a repaint.
            Parent.Resize += new System.EventHandler(this.CircularProgressBar_Move);
        }

        // np. kontrolki
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The ring bitmap is owned by this control, so it is released here together with the
            // designer components.
            if (disposing && (bitmapProgressBar != null)) bitmapProgressBar.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Besides the layout settings, this wires the four handlers that drive all drawing;
        /// removing any of them stops the matching repaint or the bitmap allocation.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CircularProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CircularProgressBar";
            this.Load += new System.EventHandler(this.CircularProgressBar_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CircularProgressBar_Paint);
            this.Move += new System.EventHandler(this.CircularProgressBar_Move);
            this.Resize += new System.EventHandler(this.CircularProgressBar_Resize);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
