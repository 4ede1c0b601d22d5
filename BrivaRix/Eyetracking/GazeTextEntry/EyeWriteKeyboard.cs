/*
 * Implements an eye-gaze text entry keyboard on a Windows Forms surface. Letters are written by
 * looking at screen corners in order and then at an Accept button. The constructor loads a table
 * from sequence strings to characters. The first DrawKeyboard call creates the dwell-time gaze
 * manager and registers four corner regions and seven buttons with it; later draws only repaint.
 * Each corner the gaze enters adds its area number to regionsSequence. Accept turns that list into
 * a key such as "0 1 3", looks it up and adds the mapped character to Text. The other buttons edit
 * Text or toggle the base class's modifier flags, and every handler ends by requesting a redraw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BrivaRix.Eyetracking.GazeTextEntry.Properties;
using BrivaRix.Geometry.WindowsForms;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
  /// <summary>
  /// One corner target: its index in gazeAreas, the id the gaze manager gave it, its current fill
  /// colour, its rectangle, and the dot drawn inside it.
  /// </summary>
  class EyeWriteArea
  {
    public int AreaNumber;
    public int RegionId;
    public System.Drawing.Color Color;
    public System.Drawing.Rectangle Area;
    public System.Drawing.Point DotPosition;
  }

  /// <summary>
  /// One on-screen button. It keeps four pre-coloured copies of the same icon and picks one from
  /// IsActivated and State on every paint.
  /// </summary>
  class EyeWriteButton
  {
    public int RegionId;
    public Bitmap ImageNormal;
    public Bitmap ImageActivated;
    public Bitmap ImageReaction;
    public Bitmap ImageMistake;
    public ButtonState State;
    public bool IsActivated;

    /// <summary>
    /// IsActivated wins over State, so a button that is being looked at shows the activated colour
    /// even while it is in Reaction or Mistake.
    /// </summary>
    public Bitmap Image
    {
      get
      {
        if (IsActivated) return ImageActivated;

        switch (State)
        {
          case ButtonState.Normal: return ImageNormal;
          case ButtonState.Reaction: return ImageReaction;
          case ButtonState.Mistake: return ImageMistake;
        }

        return ImageNormal;
      }
    }

    public Rectangle DisplayRegion;
    /// <summary>
    /// When true, reset() does not clear a Reaction state on this button; Shift, Alt and CapsLock
    /// set it so their on/off look can outlive a typed character.
    /// </summary>
    public bool TogglingActivation;

    public enum ButtonState
    {
      Normal,
      Reaction,
      Mistake
    }
  }

  public class EyeWriteKeyboard : BaseGazeKeyboard
  {
    /// <summary>
    /// Maps a space-separated corner sequence (with an optional "a " prefix when Alt is on) to the
    /// character it produces; filled from EyeWriteLetters.cfg.
    /// </summary>
    private Dictionary<string, char> letters;
    private GazeDwellTimeControlsManager regionsManager;
    private GazeSmoothingFilter smoothingFilter;
    /// <summary>
    /// Gaze-manager id of the last corner region the gaze left; -1 means none since the last reset.
    /// It holds region ids, while regionsSequence holds area numbers.
    /// </summary>
    private int previousRegionId = -1;
    /// <summary>
    /// Must match the four-entry position arrays in defineCornerRegions and the corner indices 0–3
    /// used in sequences.
    /// </summary>
    private int numberOfAreas = 4;
    /// <summary>
    /// Must match the seven fixed slots filled in defineButtonRegions; the reaction handlers
    /// address buttons by these slot numbers.
    /// </summary>
    private int numberOfButtons = 7;
    /// <summary>
    /// Text of the current sequence, painted under the typed text.
    /// </summary>
    private string debugText;

    /// <summary>
    /// Gets the additional config
    /// </summary>
    public EyeWriteKeyboardSettings AdditionalSettings { get; private set; }

    /// <summary>
    /// A missing letter file makes loadLettersConfigurations throw, so the exception leaves the
    /// constructor and no keyboard is created.
    /// </summary>
    public EyeWriteKeyboard(GazeKeyboardSettings settings,
                            GazeSmoothingFilter filter,
                            EyeWriteKeyboardSettings additionalSettings,
                            Control container)
      : base(settings)
    {
      this.TextProviderName = "EyeWrite Keyboard";
      this.AdditionalSettings = additionalSettings;

      loadLettersConfigurations();

      debugText = "";

      Text = "";

      smoothingFilter = filter;
    }

    /// <summary>
    /// Region geometry is worked out only from the area passed to the first draw; later draws reuse
    /// it even if the area changes.
    /// </summary>
    private bool isFirstDraw = true;
    /// <summary>
    /// Corner area numbers (0 top-left, 1 top-right, 2 bottom-left, 3 bottom-right) in the order
    /// the gaze entered them, since the last reset.
    /// </summary>
    private List<int> regionsSequence = new List<int>();

	  public override void DrawKeyboard(Graphics g, Rectangle area)
    {
      if (isFirstDraw)
      {
        this.regionsManager = null;
        GC.Collect(); // dispose gaze manager with all containing regions
        // The manager has to exist before the two define methods run, because both register their
        // regions through AddRegion on it.
        this.regionsManager = new GazeDwellTimeControlsManager(Settings.Eyetracker, smoothingFilter, Settings.DwellTime, Settings.ActivationTime, Settings.EyeSide, Settings.InitialInactivityTime);
        defineCornerRegions(g, area);
        defineButtonRegions(g, area);

        isFirstDraw = false;
      }

      // Corners and curves are painted before buttons, so buttons that overlap a corner stay
      // visible.
      drawCornerRegions(g, area);
      drawButtons(g, area);
    }

    /// <summary>
    /// Drawing corner regions according to their state and debug drawing points and path.
    /// </summary>
    private void drawCornerRegions(Graphics g, Rectangle area)
    {
      int penWidth = 3;
      // Dot size scales with the area height: a 600-pixel-high area gives 30-pixel dots.
      int dotDiameter = area.Height/20;
      int curveRadius = 75; //percents from 100

      //curves & area
      if (regionsSequence.Count > 1)
      {
        // One grey or inactive-coloured pen is used for every segment between consecutive corners
        // of the sequence.
        Pen p = new Pen((state.Inactive) ? Settings.InactiveLetterColor : AdditionalSettings.LineColor, penWidth);
        for (int i = 1; i < regionsSequence.Count; ++i)
        {
          var centerPoint = new Point((area.Left+area.Right)/2, (area.Bottom+area.Top)/2);
          var startPoint = gazeAreas[regionsSequence[i - 1]].DotPosition;
          var endPoint = gazeAreas[regionsSequence[i]].DotPosition;
          // Control points sit 75% of the way from the centre towards each endpoint. With an
          // 800x600 area the centre is (400,300); a start dot at (100,75) gives b1 =
          // ((7500+10000)/100, (5625+7500)/100) = (175,131).
          var b1 = new Point((curveRadius * startPoint.X + (100 - curveRadius) * centerPoint.X)/100, (curveRadius * startPoint.Y + (100 - curveRadius) * centerPoint.Y)/100);
          var b2 = new Point((curveRadius * endPoint.X + (100 - curveRadius) * centerPoint.X)/100, (curveRadius * endPoint.Y + (100 - curveRadius) * centerPoint.Y)/100);

          //define curve control points against the centerPoint
          if (startPoint.X == endPoint.X && startPoint.Y > endPoint.Y)
          {
            // Moving up along a vertical side mirrors the control points across that side. On the
            // left, b1.X 175 becomes 25, so the curve bows away from the centre; downward moves
            // keep the inward bow, so the two directions are drawn differently.
            var xAxis = startPoint.X;
            b1.X = xAxis - (b1.X - startPoint.X);
            b2.X = xAxis - (b2.X - startPoint.X);
          }

          if (startPoint.Y == endPoint.Y && startPoint.X < endPoint.X)
          {
            // Moving right along a horizontal side mirrors across that side, so the curve bows
            // outward; leftward and diagonal moves are never mirrored and bow towards the centre.
            var yAxis = startPoint.Y;
            b1.Y = yAxis - (b1.Y - startPoint.Y);
            b2.Y = yAxis - (b2.Y - startPoint.Y);
          }

          g.DrawBezier(p, startPoint, b1, b2, endPoint);
        }
      }

      //illuminate target regions
      foreach (var cornerArea in gazeAreas)
      {
        var gazeArea = cornerArea.Area;
        // While inactive, every corner is painted in the inactive colour; otherwise the fill uses
        // the corner colour at alpha 30 and the outline and dot use it fully.
        var pen = new Pen((state.Inactive) ? Settings.InactiveLetterColor : cornerArea.Color, penWidth);
        var br = new SolidBrush((state.Inactive) ? Settings.InactiveLetterColor : Color.FromArgb(30, cornerArea.Color));
        if (AdditionalSettings.DrawCornerAreas)
        {
          g.FillRectangle(br, gazeArea);
          g.DrawRectangle(pen, gazeArea);
        }
        var brush = new SolidBrush((state.Inactive) ? Settings.InactiveLetterColor : cornerArea.Color);
        g.FillEllipse(brush, cornerArea.DotPosition.X - dotDiameter/2, cornerArea.DotPosition.Y - dotDiameter/2, dotDiameter, dotDiameter);
        pen.Dispose();
        br.Dispose();
        brush.Dispose();
      }

      var textBrush = new SolidBrush(Settings.DefaultLetterColor);
      var font = new Font(FontFamily.GenericSansSerif, 20);
      // The typed text with a trailing caret mark is drawn at fixed pixel coordinates that do not
      // depend on the area.
      g.DrawString(Text + "_", font, textBrush, 500,200);

      g.DrawString(debugText, new Font(FontFamily.GenericSansSerif, 10), Brushes.Purple, 500,230);
    }

    private void drawButtons(Graphics g, Rectangle area)
    {
      foreach (var btn in gazeButtons)
      {
        g.DrawImage(btn.Image, btn.DisplayRegion);
      }
    }


    private EyeWriteArea[] gazeAreas;
    void defineCornerRegions(Graphics g, Rectangle area)
    {
      // Each corner region is as large as the whole area and shifted so that only a
      // quarter-by-quarter block overlaps the area. With 800x600, top-left covers x -600..200 and
      // y -450..150, so gaze points past the area's edge still fall inside a corner.
      var size = area.Size.ToBrivaRixSize();

      var topLeft = new BrivaRix.Geometry.Point(-3 * size.Width / 4, -3 * size.Height / 4);
      var topRight = new BrivaRix.Geometry.Point(area.Right - size.Width / 4, -3 * size.Height / 4);
      var bottomLeft = new BrivaRix.Geometry.Point(-3 * size.Width / 4, area.Bottom - size.Height / 4);
      var bottomRight = new BrivaRix.Geometry.Point(area.Right - size.Width / 4, area.Bottom - size.Height / 4);

      var regionPositions = new[] { topLeft, topRight, bottomLeft, bottomRight };

      // Each dot sits at the centre of its corner's visible block: (W/8, H/8) from that corner,
      // for example (100,75) and (700,525) in an 800x600 area.
      var dotTopLeft = new System.Drawing.Point(size.Width / 8, size.Height / 8);
      var dotTopRight = new System.Drawing.Point(area.Right - size.Width / 8, size.Height / 8);
      var dotBottomLeft = new System.Drawing.Point(size.Width / 8, area.Bottom - size.Height / 8);
      var dotBottomright = new System.Drawing.Point(area.Right - size.Width / 8, area.Bottom - size.Height / 8);
      var dotPositions = new[] { dotTopLeft, dotTopRight, dotBottomLeft, dotBottomright };

      gazeAreas = new EyeWriteArea[numberOfAreas];

      for (int i = 0; i < numberOfAreas; ++i)
      {
        var region = new BrivaRix.Geometry.Rectangle(regionPositions[i], size);
        // The returned id is how regionActivate later finds this corner again.
        int regionId = regionsManager.AddRegion(region,
                                                false, //no exit event handling
                                                null,//no action on control exit
                                                regionActivate,
                                                regionReturnToNormal);

        // AreaNumber equals the array index, and the handlers rely on that when they index
        // gazeAreas with it.
        gazeAreas[i] = new EyeWriteArea
        {
          AreaNumber = i,
          RegionId = regionId,
          Area = region.ToSystemDrawingRectangle(),
          DotPosition = dotPositions[i],
          Color = Settings.DefaultLetterColor
        };

      }
    }

    /// <summary>
    /// Recolours in place every pixel whose RGB is exactly magenta (255,0,255), keeping that
    /// pixel's alpha; all other pixels are left untouched.
    /// </summary>
    void changeBitmapColor(Bitmap bmp, Color color)
    {
      var bitmapStandardColor = Color.Magenta;

			// Lock the bitmap's bits.  
			Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
			// Format32bppArgb lays each pixel out as four bytes in B, G, R, A order, which the
			// loop below reads at offsets 0–3.
			BitmapData bmpData = bmp.LockBits(rect,
				ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

			// Get the address of the first line.
			IntPtr ptr = bmpData.Scan0;

			// Declare an array to hold the bytes of the bitmap.
			int bytes = Math.Abs(bmpData.Stride) * bmp.Height;
			byte[] rgbValues = new byte[bytes];

			// Copy the RGB values into the array.
			Marshal.Copy(ptr, rgbValues, 0, bytes);

			// Stepping by 4 across the whole buffer covers every pixel, because with 4 bytes per
			// pixel the stride holds no padding.
			for (int i = 0; i < rgbValues.Length; i += 4)
			{
				var b = rgbValues[i];
				var g = rgbValues[i + 1];
				var r = rgbValues[i + 2];
				var alpha = rgbValues[i + 3];
				if (r == bitmapStandardColor.R && g == bitmapStandardColor.G && b == bitmapStandardColor.B)
				{
					rgbValues[i + 0] = color.B;
					rgbValues[i + 1] = color.G;
					rgbValues[i + 2] = color.R;
					rgbValues[i + 3] = alpha;
				}
			}

			// Copy the RGB values back to the bitmap
			Marshal.Copy(rgbValues, 0, ptr, bytes);

			// Unlock the bits.
			bmp.UnlockBits(bmpData);
		}

    /// <summary>
    /// Makes four separate copies of the source icon, so recolouring one does not change the others
    /// or the resource bitmap.
    /// </summary>
    void setButtonImages(EyeWriteButton button, Bitmap bmp)
    {
      var normalBmp = new Bitmap(bmp);
      changeBitmapColor(normalBmp, AdditionalSettings.DefualtButtonColor);

      var activatedBmp = new Bitmap(bmp);
      changeBitmapColor(activatedBmp, AdditionalSettings.ActivatedButtonColor);

      var reactionBmp = new Bitmap(bmp);
      changeBitmapColor(reactionBmp, AdditionalSettings.ReactionButtonColor);

      var mistakeBmp = new Bitmap(bmp);
      changeBitmapColor(mistakeBmp, AdditionalSettings.MistakeButtonColor);

      button.ImageNormal = normalBmp;
      button.ImageActivated = activatedBmp;
      button.ImageMistake = mistakeBmp;
      button.ImageReaction = reactionBmp;
    }

    EyeWriteButton[] gazeButtons;
    void defineButtonRegions(Graphics g, Rectangle area)
    {
      // Every button gets a large square gaze region and a smaller visible square on the same
      // centre. With the defaults (270 and 90) and an 800x600 area, Shift centres at (350,75),
      // giving gaze region (215,-60,270,270) and icon (305,30,90,90).
      gazeButtons = new EyeWriteButton[numberOfButtons];
      var buttonSize = this.AdditionalSettings.ButtonVisibleSize;
      var buttonRegionSize = this.AdditionalSettings.ButtonGazeRegionSize;
      //Shift
      var shiftPosition = new BrivaRix.Geometry.Point(area.Width / 2 - area.Width / 16, area.Height / 8);
      var shiftButtonRegion = new BrivaRix.Geometry.Rectangle(shiftPosition.X - buttonRegionSize / 2, shiftPosition.Y - buttonRegionSize / 2, buttonRegionSize, buttonRegionSize);
      var shiftButtonRect = new Rectangle(shiftPosition.X - buttonSize / 2, shiftPosition.Y - buttonSize / 2, buttonSize, buttonSize);
      // Slot 0 must stay Shift, because btnShiftReaction and reset address it by that index; the
      // same holds for slots 1–6 and their handlers.
      gazeButtons[0] = new EyeWriteButton
      {
        RegionId = regionsManager.AddRegion(shiftButtonRegion,
                                            eventHandlingForControlExit: false,
                                            actionOnControlExit: btnShiftReaction,
                                            actionOnGazeEnter: this.buttonActivate,
                                            actionOnGazeLeave: this.buttonReturnToNormal),
        DisplayRegion = shiftButtonRect,
        TogglingActivation = true
      };
      setButtonImages(gazeButtons[0], Resources.Shift2);

      //Back
      var backPosition = new BrivaRix.Geometry.Point(area.Width / 8, area.Height / 2);
      var backButtonRegion = new BrivaRix.Geometry.Rectangle(backPosition.X - buttonRegionSize / 2, backPosition.Y - buttonRegionSize / 2, buttonRegionSize, buttonRegionSize);
      var backButtonRect = new Rectangle(backPosition.X - buttonSize / 2, backPosition.Y - buttonSize / 2, buttonSize, buttonSize);
      // Back is the only button registered with eventHandlingForControlExit set to true.
      gazeButtons[1] = new EyeWriteButton
      {
        RegionId = regionsManager.AddRegion(backButtonRegion,
                                            eventHandlingForControlExit: true,
                                            actionOnControlExit: btnBackReaction,
                                            actionOnGazeEnter: this.buttonActivate,
                                            actionOnGazeLeave: this.buttonReturnToNormal),
        DisplayRegion = backButtonRect,
      };
      setButtonImages(gazeButtons[1], Resources.Back);

      //Alt
      var altPosition = new BrivaRix.Geometry.Point(area.Width - area.Width / 8, area.Height / 2);
      var altButtonRegion = new BrivaRix.Geometry.Rectangle(altPosition.X - buttonRegionSize / 2, altPosition.Y - buttonRegionSize / 2, buttonRegionSize, buttonRegionSize);
      var altButtonRect = new Rectangle(altPosition.X - buttonSize / 2, altPosition.Y - buttonSize / 2, buttonSize, buttonSize);
      gazeButtons[2] = new EyeWriteButton
      {
        RegionId = regionsManager.AddRegion(altButtonRegion,
                                            eventHandlingForControlExit: false,
                                            actionOnControlExit: btnAltReaction,
                                            actionOnGazeEnter: this.buttonActivate,
                                            actionOnGazeLeave: this.buttonReturnToNormal),
        DisplayRegion = altButtonRect,
        TogglingActivation = true
      };
      setButtonImages(gazeButtons[2], Resources.Alt);

      //Space
      var spacePosition = new BrivaRix.Geometry.Point(area.Width / 2 - area.Width / 16, area.Height - area.Height / 8);
      var spaceButtonRegion = new BrivaRix.Geometry.Rectangle(spacePosition.X - buttonRegionSize / 2, spacePosition.Y - buttonRegionSize / 2, buttonRegionSize, buttonRegionSize);
      var spaceButtonRect = new Rectangle(spacePosition.X - buttonSize / 2, spacePosition.Y - buttonSize / 2, buttonSize, buttonSize);
      gazeButtons[3] = new EyeWriteButton
      {
        RegionId = regionsManager.AddRegion(spaceButtonRegion,
                                            eventHandlingForControlExit: false,
                                            actionOnControlExit: btnSpaceReaction,
                                            actionOnGazeEnter: this.buttonActivate,
                                            actionOnGazeLeave: this.buttonReturnToNormal),
        DisplayRegion = spaceButtonRect,
      };
      setButtonImages(gazeButtons[3], Resources.Space);

      //Dot
      var dotPosition = new BrivaRix.Geometry.Point(area.Width / 2 + area.Width / 16, area.Height - area.Height / 8);
      var dotButtonRegion = new BrivaRix.Geometry.Rectangle(dotPosition.X - buttonRegionSize / 2, dotPosition.Y - buttonRegionSize / 2, buttonRegionSize, buttonRegionSize);
      var dotButtonRect = new Rectangle(dotPosition.X - buttonSize / 2, dotPosition.Y - buttonSize / 2, buttonSize, buttonSize);
      gazeButtons[4] = new EyeWriteButton
      {
        RegionId = regionsManager.AddRegion(dotButtonRegion,
                                            eventHandlingForControlExit: false,
                                            actionOnControlExit: btnDotReaction,
                                            actionOnGazeEnter: this.buttonActivate,
                                            actionOnGazeLeave: this.buttonReturnToNormal),
        DisplayRegion = dotButtonRect,
      };
      setButtonImages(gazeButtons[4], Resources.Dot);

      //Accept
      var acceptPosition = new BrivaRix.Geometry.Point(area.Size.Width / 2, 2 * area.Size.Height / 3);
      var acceptButtonRegion = new BrivaRix.Geometry.Rectangle(acceptPosition.X - buttonRegionSize / 2, acceptPosition.Y - buttonRegionSize / 2, buttonRegionSize, buttonRegionSize);
      var acceptButtonRect = new Rectangle(acceptPosition.X - buttonSize / 2, acceptPosition.Y - buttonSize / 2, buttonSize, buttonSize);
      gazeButtons[5] = new EyeWriteButton
      {
        RegionId = regionsManager.AddRegion(acceptButtonRegion,
                                            eventHandlingForControlExit: false,
                                            actionOnControlExit: btnAcceptReaction,
                                            actionOnGazeEnter: this.buttonActivate,
                                            actionOnGazeLeave: this.buttonReturnToNormal),
        DisplayRegion = acceptButtonRect,
      };
      setButtonImages(gazeButtons[5], Resources.Accept);

      //CapsLock
      var capsLockPosition = new BrivaRix.Geometry.Point(area.Width / 2 + area.Width / 16, area.Height / 8);
      var capsLockButtonRegion = new BrivaRix.Geometry.Rectangle(capsLockPosition.X - buttonRegionSize / 2, capsLockPosition.Y - buttonRegionSize / 2, buttonRegionSize, buttonRegionSize);
      var capsLockButtonRect = new Rectangle(capsLockPosition.X - buttonSize / 2, capsLockPosition.Y - buttonSize / 2, buttonSize, buttonSize);
      gazeButtons[6] = new EyeWriteButton
      {
        RegionId = regionsManager.AddRegion(capsLockButtonRegion,
                                            eventHandlingForControlExit: false,
                                            actionOnControlExit: btnCapsLockReaction,
                                            actionOnGazeEnter: this.buttonActivate,
                                            actionOnGazeLeave: this.buttonReturnToNormal),
        DisplayRegion = capsLockButtonRect,
        TogglingActivation = true
      };
      setButtonImages(gazeButtons[6], Resources.CapsLock2);
    }

    #region Handling of the EyeWrite letter configurations

    private void loadLettersConfigurations()
    {
      letters = new Dictionary<string, char>();
      // The relative name is resolved against the process's current directory.
      var fileName = "EyeWriteLetters.cfg";
      if (!File.Exists(fileName)) throw new Exception("No configuration file name '" + fileName + "'");
      
      var lines = File.ReadLines(fileName);
      if (lines == null || !lines.Any()) return;
      
      foreach (var configLine in lines)
      {
        //skip lines starting with "#"
        if (configLine.StartsWith("#"))
          continue;

        // A used line needs exactly one tab: the first character of field 0 is the output
        // character and field 1 is the sequence key. For example, "x<TAB>0 2" maps "0 2" to 'x'.
        // Lines with no tab or more than one are skipped.
        var lettersConfig = configLine.Split('\t');
        if (lettersConfig.Count() != 2) continue;
        // A key that appears twice makes Dictionary.Add throw, and a line starting with a tab
        // makes [0][0] throw, so either stops loading.
        letters.Add(lettersConfig[1], lettersConfig[0][0]);
      }
    }
    
    #endregion Handling of the EyeWrite letter configurations

    #region Eyetracking specific actions

    //Happens when region with targetRegionId is activated by gaze
    private void regionActivate(int regionId, RegionStateChangedEventArgs e)
    {
      // Re-entering the corner the gaze just left, while it is still coloured as activated, is
      // ignored. Looking 0 → 0 therefore records one step, while 0 → 1 → 0 records three.
      if (previousRegionId == regionId)
      {
        //letter area
        var area = gazeAreas.First(x => x.RegionId == regionId);
        if (area.Color == Settings.ActivatedLetterColor)
          return;
      }

      //letter area
      var areaNumber = gazeAreas.First(gazeArea => gazeArea.RegionId == regionId).AreaNumber;

      // Corners are recorded by area number, not region id, so that buildSequenceString yields
      // keys such as "0 1 3".
      regionsSequence.Add(areaNumber);

      debug_displayRegionSequence();

      gazeAreas[areaNumber].Color = Settings.ActivatedLetterColor;
      onRedrawRequired();
    }

    private void regionReturnToNormal(int regionId, RegionStateChangedEventArgs e)
    {
      // Updated only when the gaze leaves a different corner, so previousRegionId always names the
      // most recent distinct corner left.
      if (previousRegionId == regionId)
        return;
      previousRegionId = regionId;

      onRedrawRequired();
    }

    /// <summary>
    /// Get button object by its RegionId
    /// </summary>
    private EyeWriteButton getButton(int regionId)
    {
      return gazeButtons.FirstOrDefault(x => x.RegionId == regionId);
    }

    /// <summary>
    /// Process dwell events of button gaze control - magnification, illumination
    /// </summary>
    private void buttonActivate(int regionId, RegionStateChangedEventArgs e)
    {
      var button = getButton(regionId);
      // Shows the activated image while the gaze dwells on the button; buttonReturnToNormal clears
      // it on leave.
      button.IsActivated = true;
      onRedrawRequired();
    }

    private void buttonReturnToNormal(int regionId, RegionStateChangedEventArgs e)
    {
      var button = getButton(regionId);
      button.IsActivated = false;
      onRedrawRequired();
    }

    private void btnShiftReaction(int regionId, RegionStateChangedEventArgs e)
    {
      // Each reaction flips the flag. Turning it on clears IsActivated so the Reaction image
      // appears at once; turning it off restores Normal.
      state.Shift = !state.Shift;
      gazeButtons[0].State = state.Shift ? EyeWriteButton.ButtonState.Reaction : EyeWriteButton.ButtonState.Normal;
      if (state.Shift)
      {
        gazeButtons[0].IsActivated = false;
      }
      onRedrawRequired();
    }

    private void btnCapsLockReaction(int regionId, RegionStateChangedEventArgs e)
    {
      state.CapsLock = !state.CapsLock;
      gazeButtons[6].State = state.CapsLock
                               ? EyeWriteButton.ButtonState.Reaction
                               : EyeWriteButton.ButtonState.Normal;
      if (state.CapsLock)
      {
        gazeButtons[6].IsActivated = false;
      }
      onRedrawRequired();
    }

    private void btnAltReaction(int regionId, RegionStateChangedEventArgs e)
    {
      state.Alt = !state.Alt;
      gazeButtons[2].State = state.Alt ? EyeWriteButton.ButtonState.Reaction : EyeWriteButton.ButtonState.Normal;
      if (state.Alt)
      {
        gazeButtons[2].IsActivated = false;
      }
      onRedrawRequired();
    }

    private void reset()
    {
      // Shift and Alt are one-shot and are cleared after each character, but CapsLock is left as
      // is.
      state.Shift = false;
      state.Alt = false;
      gazeButtons[0].State = EyeWriteButton.ButtonState.Normal;
      gazeButtons[2].State = EyeWriteButton.ButtonState.Normal;
      this.regionsSequence.Clear();
      this.previousRegionId = -1;
      this.changeCornerAreasColor(Settings.DefaultLetterColor);
      foreach (var btn in gazeButtons)
      {
        // Back, Space and Dot set their Reaction state just before calling reset, so this loop
        // returns them to Normal before the next redraw. Accept's Mistake state is not Reaction
        // and stays until Accept is used again.
        if (!btn.TogglingActivation && btn.State == EyeWriteButton.ButtonState.Reaction)
          btn.State = EyeWriteButton.ButtonState.Normal;
      }
    }

    #region Buttons deals

    private void btnBackReaction(int regionId, RegionStateChangedEventArgs e)
    {
      gazeButtons[1].State = EyeWriteButton.ButtonState.Reaction;
      gazeButtons[1].IsActivated = false;
      // Back on empty text leaves Text unchanged but still clears the sequence and one-shot
      // modifiers.
      if (this.Text.Length > 0)
      this.Text = this.Text.Substring(0,this.Text.Length - 1);
      
      reset();

      onRedrawRequired();
    }

    private void btnSpaceReaction(int regionId, RegionStateChangedEventArgs e)
    {
      gazeButtons[3].State = EyeWriteButton.ButtonState.Reaction;
      gazeButtons[3].IsActivated = false;
      this.addChar(' ');
      reset();

      onRedrawRequired();
    }

    private void btnDotReaction(int regionId, RegionStateChangedEventArgs e)
    {
      gazeButtons[4].State = EyeWriteButton.ButtonState.Reaction;
      gazeButtons[4].IsActivated = false;
      // Shift takes precedence over Alt: with both on, '?' is added.
      if (this.state.Shift)
      {
        this.addChar('?');
      }
      else if (state.Alt)
        this.addChar(',');
      else
        this.addChar('.');

      reset();

      onRedrawRequired();
    }

    #endregion

    private string buildSequenceString()
    {
      // For [0,1,3] the loop builds "0 1 3 " and Trim drops the trailing space.
      string sequence = "";
      foreach (var regId in this.regionsSequence)
      {
        sequence += regId.ToString() + " ";
      }
      sequence = sequence.Trim();
      
      // With Alt on, the key is looked up under an "a " prefix, for example "a 0 1 3". An empty
      // sequence with Alt gives "a ", which is not blank.
      if (state.Alt)
        sequence = "a " + sequence;
      return sequence;
    }

    private void debug_displayRegionSequence()
    {
      debugText = buildSequenceString();
    }

    private void btnAcceptReaction(int regionId, RegionStateChangedEventArgs e)
    {
      gazeButtons[5].State = EyeWriteButton.ButtonState.Reaction;
      gazeButtons[5].IsActivated = false;
      var sequence = buildSequenceString();
      // An empty sequence returns before reset, so corners, modifiers and the Reaction image are
      // left as they are.
      if (String.IsNullOrWhiteSpace(sequence))
        return;


      if (!letters.ContainsKey(sequence))
      {
        // An unknown sequence adds no character but marks Accept with the Mistake image, which
        // survives the reset below.
        gazeButtons[5].State = EyeWriteButton.ButtonState.Mistake;
      }
      else
      {
        var letter = letters[sequence];
        this.addChar(letter);
      }

      reset();
      this.changeCornerAreasColor(Settings.DefaultLetterColor);
      onRedrawRequired();
    }

    #endregion


    /// <summary>
    /// Sets all four corners to one colour; with the default letter colour this also lets
    /// regionActivate record the same corner again.
    /// </summary>
    private void changeCornerAreasColor(Color color)
    {
      foreach (var area in gazeAreas)
      {
        area.Color = color;
      }
    }

    /// <summary>
    /// Mouse clicks are ignored; this keyboard is driven by gaze alone.
    /// </summary>
    public override void MouseClicked(Point location)
    {
    }
  }
}
