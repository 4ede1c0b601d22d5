/*
 * Draws a flat button entirely in OnPaint, in layers: the outside color over the whole client
 * area, then a plain or rounded body with its border, an inner border while Pressed, then either
 * centered text with an optional small Text2 or a square image placed by ImageAlign, and last a
 * horizontal progress line near the top. Each property setter except Content's stores its value
 * and calls Refresh, so the change is repainted at once. When the control is disabled, the
 * Disabled brushes and pen replace the normal ones. Back and fore brushes are rebuilt whenever
 * BackColor or ForeColor changes.
 */
using QuariLix;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
  public class FlatButton : System.Windows.Forms.Button, IControlWithProgressBar
  {
    public enum ContentType { Text, Image, Drawing };

    public FlatButton()
    {
      this.FlatStyle = FlatStyle.Flat;
      this.ProgressBarWidth = 1;
      // Built before the handlers are attached so OnPaint never meets null brushes; the border pen
      // takes FlatAppearance.BorderSize as it is at this moment and is only rebuilt on a color
      // change.
      createBrushes();
      EventHandler colorChanged = (sender, e) => { createBrushes(); };
      this.BackColorChanged += colorChanged;
      this.ForeColorChanged += colorChanged;
      // Image is the default, but OnPaint still draws the text whenever Image is null.
      this.Content = ContentType.Image;
    }

    private Brush backColorBrush;
    private void createBrushes()
    {
      backColorBrush = new SolidBrush(this.BackColor);
      borderPen = new Pen(this.ForeColor, this.FlatAppearance.BorderSize);
      foreColorBrush = new SolidBrush(this.ForeColor);
    }

    /// <summary>
    /// Painted under the body first; it stays visible only outside the rounded corners, since the
    /// square body covers the whole client area.
    /// </summary>
    private SolidBrush outsideBackColorBrush = new SolidBrush(SystemColors.Control);
    private SolidBrush disabledBackColorBrush = new SolidBrush(SystemColors.Control);
    private Pen borderPen;
    private Pen disabledBorderPen = new Pen(SystemColors.GrayText);
    private Brush foreColorBrush;
    private SolidBrush disabledForeColorBrush = new SolidBrush(SystemColors.GrayText);
    private Color progressBarColor = SystemColors.ControlText;

    /// <summary>
    /// Read as a fraction of the usable width: 0 hides the line and 0.5 draws it halfway.
    /// </summary>
    private double progressBarValue = 0;
    private int progressBarWidth = 1;

    private int radius = 20;
    private bool rounded = false;

    private bool pressed;

    public bool Pressed
    {
      get
      {
        return this.pressed;
      }
      set
      {
        this.pressed = value;
        this.Refresh();
      }
    }

    public ContentType Content { get; set; }

    public Color OutsideBackColor
    {
      get
      {
        return outsideBackColorBrush.Color;
      }
      set
      {
        outsideBackColorBrush.Color = value;
        this.Refresh();
      }
    }

    public Color DisabledBackColor
    {
      get
      {
        return disabledBackColorBrush.Color;
      }
      set
      {
        disabledBackColorBrush.Color = value;
        this.Refresh();
      }
    }

    public Color DisabledForeColor
    {
      get
      {
        return disabledForeColorBrush.Color;
      }
      set
      {
        disabledForeColorBrush.Color = value;
        disabledBorderPen.Color = value;
        this.Refresh();
      }
    }

    private string text2 = "";
    public string Text2
    {
      get { return text2; }
      set { text2 = value; this.Refresh(); }
    }

    public double ProgressBarValue
    {
      get
      {
        return progressBarValue;
      }
      set
      {
        progressBarValue = value;
        this.Refresh();
      }
    }

    public Color ProgressBarColor
    {
      get
      {
        return progressBarColor;
      }
      set
      {
        progressBarColor = value;
        this.Refresh();
      }
    }

    public int ProgressBarWidth
    {
      get { return progressBarWidth; }
      set { progressBarWidth = value; this.Refresh(); }
    }

    public bool Rounded
    {
      get { return rounded; }
      set { rounded = value; this.Refresh(); }
    }

    public int Radius
    {
      get { return radius; }
      set { radius = value; this.Refresh(); }
    }

    protected override void OnPaint(PaintEventArgs pevent)
    {
      var g = pevent.Graphics;
      var r = this.ClientRectangle;

      g.FillRectangle(outsideBackColorBrush, r);

      if (!Rounded)
      {
        g.FillRectangle(this.Enabled ? backColorBrush : disabledBackColorBrush, r);
        // Inset by half the pen width because the stroke is centered on the path; a 2-pixel pen on
        // a 100×40 button draws at (1,1,98,38), keeping the whole stroke inside the control.
        g.DrawRectangle(this.Enabled ? borderPen : disabledBorderPen,
                        borderPen.Width / 2f, borderPen.Width / 2f, r.Width - borderPen.Width, r.Height - borderPen.Width);
      }
      else
      {
        RoundedRectangleHelper.FillRoundedRectangle(g, this.Enabled ? backColorBrush : disabledBackColorBrush,
              r, Radius, RectangleCorners.All);

        RoundedRectangleHelper.DrawRoundedRectangle(g, this.Enabled ? borderPen : disabledBorderPen,
             borderPen.Width / 2f, borderPen.Width / 2f, r.Width - borderPen.Width, r.Height - borderPen.Width,
             Radius, RectangleCorners.All);
      }

      //draw inside border when pressed
      if (Pressed)
      {
        // Inner inset is four times BorderSize; BorderSize 1 on 100×40 gives the rectangle
        // (4,4,92,32).
        var m = this.FlatAppearance.BorderSize * 4;
        var r2 = new Rectangle(m, m, r.Width - 2 * m, r.Height - 2 * m);
        if (!Rounded)
        {
          g.DrawRectangle(this.Enabled ? borderPen : disabledBorderPen, r2);
        }
        else
        {
          RoundedRectangleHelper.DrawRoundedRectangle(g, this.Enabled ? borderPen : disabledBorderPen,
          r2, Radius, RectangleCorners.All);
        }

      }

      // Text is drawn when Content is Text, and also as the fallback when no image is set.
      if (Content == ContentType.Text || this.Image == null)
      {
        var s = g.MeasureString(this.Text, this.Font);
        var p = new PointF(this.Width / 2 - s.Width / 2, this.Height / 2 - s.Height / 2);
        g.DrawString(this.Text, this.Font, this.Enabled ? foreColorBrush : disabledForeColorBrush, p);
        if (!String.IsNullOrWhiteSpace(Text2))
        {
          var m = this.FlatAppearance.BorderSize * 4;
          // Text2 uses half the main font size in the same family and style, and sits in the
          // bottom-right corner inset by the same margin.
          var font2 = new Font(this.Font.FontFamily, this.Font.Size / 2, this.Font.Style);
          var s2 = g.MeasureString(Text2, font2);
          var p2 = new PointF(this.Width - s2.Width - m, this.Height - s2.Height - m);
          // Moved further left by Radius so the text clears the rounded corner.
          if (this.Rounded)
            p2.X -= this.Radius;
          g.DrawString(Text2, font2, this.Enabled ? foreColorBrush : disabledForeColorBrush, p2);
        }
      }
      else//draw image
      {
        var m = this.FlatAppearance.BorderSize * 4;
        float width = r.Width - 2 * m;
        float height = r.Height - 2 * m;
        // The image is always a square sized to the smaller inner side; 100×40 with BorderSize 1
        // gives m=4, an inner area of 92×32 and side 32, and when centered left = 50-16 = 34.
        float side = Math.Min(width, height);

        // The column of ImageAlign picks the horizontal position and its row picks the vertical
        // one; the center column and middle row center the image.
        var alignH = this.ImageAlign;
        float left;
        if (alignH == ContentAlignment.TopLeft || alignH == ContentAlignment.MiddleLeft || alignH == ContentAlignment.BottomLeft)
        {
          left = m;
        }
        else if (alignH == ContentAlignment.TopRight || alignH == ContentAlignment.MiddleRight || alignH == ContentAlignment.BottomRight)
        {
          left = r.Width - side - m;
        }
        else
        {
          left = r.Width / 2 - side / 2;
        }

        var alignV = this.ImageAlign;
        float top;
        if (alignV == ContentAlignment.TopLeft || alignV == ContentAlignment.TopCenter || alignV == ContentAlignment.TopRight)
        {
          top = m;
        }
        else if (alignV == ContentAlignment.MiddleLeft || alignV == ContentAlignment.MiddleCenter || alignV == ContentAlignment.MiddleRight)
        {
          top = r.Height / 2 - side / 2;
        }
        else
        {
          top = r.Height - side - m;
        }

        var imageRectangle = new RectangleF(left, top, side, side);
        g.DrawImage(this.Image, imageRectangle);
      }

      if (this.ProgressBarValue > 0)
      {
        var r2 = this.ClientRectangle;
        // The line sits 4×ProgressBarWidth in from the left and top, and Radius is added
        // horizontally when rounded. Width 2 on a 100-pixel square button with value 0.5 gives
        // rh=8, so the line runs from x=8 to 8+0.5×84=50 at y=8.
        float rh = this.ProgressBarWidth * 4;
        float rv = rh;
        if (Rounded)
          rh += Radius;

        var pen = new Pen(this.ProgressBarColor, this.ProgressBarWidth);
        g.DrawLine(pen, r2.Left + rh, r2.Top + rv, r2.Left + rh + (float)(this.ProgressBarValue * (r2.Width - 2f * rh)), r2.Top + rv);
        pen.Dispose();
      }
    }
  }
}
