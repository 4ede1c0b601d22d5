using System.Drawing;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
  /// <summary>
  /// Defines the visual settings for the EyeWrite keyboard
  /// </summary>
  public class EyeWriteKeyboardSettings
  {
    /// <summary>
    /// Gets or sets a value indicating whether to drwat corner areas
    /// </summary>
    public bool DrawCornerAreas { get; set; }

    /// <summary>
    /// Gets or sets the linw color of the comer areas.
    /// </summary>
    public Color LineColor { get; set; }

    /// <summary>
    /// Gets or sets the inactive/defaut button colors.
    /// </summary>
    public Color DefualtButtonColor  { get; set; }

    /// <summary>
    /// Gets or sets the activated button color
    /// </summary>
    public Color ActivatedButtonColor { get; set; }

    /// <summary>
    /// Gets or sets the reaction button color.
    /// </summary>
    public Color ReactionButtonColor { get; set; }

    /// <summary>
    /// Gets or sets the mistake button color
    /// </summary>
    public Color MistakeButtonColor { get; set; }

    /// <summary>
    /// Gets or sets the size of button.
    /// </summary>
    public int ButtonVisibleSize { get; set; }

    /// <summary>
    /// Gets or sets the size of button' area 
    /// </summary>
    public int ButtonGazeRegionSize { get; set; }

    /// <summary>
    /// Gets the default settings
    /// </summary>
    public static EyeWriteKeyboardSettings Default
    {
      // A fresh instance is built on every read, so callers can change the returned settings
      // without affecting later reads of Default.
      get
      {
        var result = new EyeWriteKeyboardSettings();
        result.DrawCornerAreas = true;
        result.ButtonVisibleSize = 90;
        // The gaze region is three times the visible button size, so a button reacts to gaze well
        // outside its drawn icon.
        result.ButtonGazeRegionSize = 270;

        result.SetDefaultColors();

        return result;
      }
    }

    /// <summary>
    /// Every button bitmap is recoloured from these values when the button regions are first
    /// defined, so changing them afterwards leaves the existing button images unchanged.
    /// </summary>
    public void SetDefaultColors()
    {
      LineColor = Color.Gray;
      DefualtButtonColor = Color.Black;
      ActivatedButtonColor = Color.Navy;
      ReactionButtonColor = Color.Blue;
      MistakeButtonColor = Color.Red;
    }

    /// <summary>
    /// Lime lines and green buttons are meant for a dark background. Only the mistake colour stays
    /// red, as in the default scheme.
    /// </summary>
    public void SetDarkColors()
    {
      LineColor = Color.Lime;
      DefualtButtonColor = Color.Green;
      ActivatedButtonColor = Color.Yellow;
      ReactionButtonColor = Color.White;
      MistakeButtonColor = Color.Red;
    }
  }
}
