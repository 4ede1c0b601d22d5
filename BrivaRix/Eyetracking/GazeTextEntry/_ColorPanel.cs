/*
 * Shows a label, a color swatch and a button; clicking the swatch or the button opens a color
 * dialog seeded with the current color. Only an OK result stores the chosen color in the swatch
 * and raises ColorChanged. On resize, the button is pinned to the right edge and the swatch sits 8
 * pixels to its left.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
  public partial class _ColorPanel : UserControl
  {
    public _ColorPanel()
    {
      InitializeComponent();
    }

    public Color Color
    {
      get
      {
        return panel.BackColor;
      }
      set
      {
        // Setting the color here does not raise ColorChanged.
        panel.BackColor = value;
      }
    }

    public string Label
    {
      get
      {
        return label.Text;
      }
      set
      {
        label.Text = value;
      }
    }

    private void button_Click(object sender, EventArgs e)
    {
      colorDialog.Color = Color;
      if (colorDialog.ShowDialog() == DialogResult.OK)
      {
        Color = colorDialog.Color;
        onColorChanged();
      }
    }

    public event EventHandler ColorChanged;
    protected void onColorChanged()
    {
      if (ColorChanged != null)
        ColorChanged(this, EventArgs.Empty);
    }

    private void _ColorPanel_Resize(object sender, EventArgs e)
    {
      button.Left = this.Width - button.Width - 1;
      panel.Left = button.Left - panel.Width - 8;
    }
  }
}
