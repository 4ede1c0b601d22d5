/*
 * A gaze-typing keyboard that draws letters as coloured pie sectors of a ring, with a caps-lock
 * button, a blank button and, depending on settings, suggestion, backspace and space buttons
 * around it. The letters and their colours come from a tab-separated file. The first DrawKeyboard
 * call creates the dwell-time region manager and registers every sector and button as a gaze
 * region. Later calls redraw the ring and reshape the letter regions from the current sector
 * weights. Dwelling on a sector queues an animation thread that enlarges it, shifts initialAngle
 * so the sector stays under the gaze, and can type its letter at the end. Dwelling on the centre,
 * the area outside the ring or a suggestion button animates the ring back to its resting layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BrivaRix.Eyetracking;
using BrivaRix.Geometry;
using static QuariLix.Collections.Vocabulary;
using Point = BrivaRix.Geometry.Point;
using Rectangle = System.Drawing.Rectangle;



namespace BrivaRix.Eyetracking.GazeTextEntry
{
	/// <summary>
	/// Sector sizes are kept as weights in units of one equal share, 360 / letter count degrees.
	/// When the weights sum to the letter count, the sectors fill the full circle.
	/// </summary>
	public class CircleKeyboard : BaseGazeKeyboardWithSuggestions, IDisposable
	{
		public CircleKeyboardSettings AdditionalSettings { get; set; }
		/// <summary>
		/// One letter sector. Its angles are GDI pie angles in degrees, clockwise from the positive
		/// x axis, and they are rewritten on every draw.
		/// </summary>
		public class CircleKeyboardButton
		{
			public bool IsSuggested { get; set; }
			public int RegionId { get; set; }
			public string Letter { get; set; }
			public float StartAngle { get; set; }
			public float MiddleAngle { get; set; }
			public float EndAngle { get; set; }
            public CircleKeyboardButton(int regionId, string letter)
            {
                RegionId = regionId;
                Letter = letter;
            }
		}

		/// <summary>
		/// A ring between two radii around the keyboard centre, in pixels.
		/// </summary>
		public class RingButton
		{
			public int RegionId { get; set; }
			public int InnerRadius { get; set; }
			public int OuterRadius { get; set; }
		}

		/// <summary>
		/// An axis-aligned screen rectangle used both for drawing and for the gaze region.
		/// IsSelecting switches the outline to FocusedColor.
		/// </summary>
		public class Button
		{
			public int RegionId { get; set; }
			public int X { get; set; }
			public int Y { get; set; }
			public int Width { get; set; }
			public int Height { get; set; }

			public bool IsSelecting { get; set; }
			public Color FocusedColor { get; set; }
			public Color UnFocusedColor { get; set; }
		}

		public class SuggestionButton : Button
		{
			public string Word { get; set; }
		}

		public class SpecialButton : Button
		{
			public bool IsPressedOn { get; set; }
		}

		/// <summary>
		/// When true, DrawKeyboard builds the buttons and registers the regions. After that it only
		/// updates the letter regions.
		/// </summary>
		private bool IsFirstDraw = true;
		/// <summary>
		/// isAnimating and shouldInteruptAnimation are read and written by the pool thread in
		/// manageAnimation and by the animation thread, which together use them as a stop-and-wait
		/// handshake.
		/// </summary>
		private bool isAnimating = false;
		private bool isBackspaceFocused = false;
		private bool shouldInteruptAnimation = false;
		/// <summary>
		/// GDI angle, in degrees, of the middle of the first sector. calculatInitialAngle changes
		/// it during animations to rotate the whole ring.
		/// </summary>
		private float initialAngle = 0.0f;

		/// <summary>
		/// Index of the letter sector currently zoomed by a dwell. It is null when the ring is at
		/// rest.
		/// </summary>
		private int? selectedButtonId = null;

		private GazeDwellTimeControlsManager regionsManager;
		private GazeSmoothingFilter filter;

		/// <summary>
		/// One entry per letter, in the enumeration order of _letterColors. Index i is also used as
		/// the letter's region id and as the index into the three weight lists.
		/// </summary>
		private List<CircleKeyboardButton> buttons = new List<CircleKeyboardButton>();
	
		/// <summary>
		/// The enumeration order of this dictionary fixes the order of the sectors around the ring.
		/// Every loop pairs the enumerator with the index i.
		/// </summary>
		private Dictionary<char, Color> _letterColors;

		/// <summary>
		/// Serves as the lock object in manageAnimation, so queued animation requests start one at
		/// a time.
		/// </summary>
		private List<Thread> animationThreads = new List<Thread>();

		private Thread animationThread;

		/// <summary>
		/// initial holds the weights when the current animation began, target holds where it should
		/// end, and current holds what is drawn. Each animation step moves current by (target -
		/// initial) / steps.
		/// </summary>
		private List<float> buttonInitialSizeWeights = new List<float>();
		private List<float> buttonCurrentSizeWeights = new List<float>();
		private List<float> buttonTargetSizeWeights = new List<float>();

		/// <summary>
		/// Filled in the order in which drawCornerButtons draws on the first call: left top and
		/// left bottom (suggestions only), then right top and right bottom. With the backspace
		/// outside the circle, the blank button is appended last.
		/// </summary>
		private List<SuggestionButton> cornerButtons = new List<SuggestionButton>();

		/// <summary>
		/// Created in defineButtonRegions on the first draw, so it is null before that.
		/// </summary>
		private SpecialButton capsLockButton;

		

		private SuggestionButton blankButton;

		/// <summary>
		/// The ring just outside the letter circle whose activation types the zoomed letter when
		/// EnableAdditionalAcceptingArea is set.
		/// </summary>
		private RingButton additionalAcceptingArea;

        public CircleKeyboard(GazeKeyboardSettings settings, CircleKeyboardSettings additionalSettings, GazeSmoothingFilter filter, SearchMethod searchMethod, LevenshteinSearchingSettings levensteinSearchingSettings, Control container)
            : base(settings, searchMethod, levensteinSearchingSettings)
		{
            TextProviderName = "Circle Keyboard";
            AdditionalSettings = additionalSettings;
            this.filter = filter;


            // Must run before the weight lists are sized, because they get one entry of 1 per
            // loaded letter. It reads AdditionalSettings, so that property must be assigned first.
            loadLetterColors();
            buttonTargetSizeWeights = Enumerable.Repeat(1f, _letterColors.Count).ToList();
            buttonCurrentSizeWeights = Enumerable.Repeat(1f, _letterColors.Count).ToList();
            buttonInitialSizeWeights = Enumerable.Repeat(1f, _letterColors.Count).ToList();

			// Re-marks the suggested letters and refills the suggestion words whenever the base
			// class reports new suggestions.
			SuggestionsChanged += suggestionsChanged;
		}

		/// <summary>
		/// Draws the typed text, the ring of sectors with their labels, the centre label, the side
		/// buttons and the accepting ring. On the first call it also creates the regions, and on
		/// later calls it updates them to the current weights.
		/// </summary>
		public override void DrawKeyboard(Graphics g, Rectangle area)
		{
			SolidBrush brush = new SolidBrush(Settings.DefaultLetterColor);
			g.DrawString(this.Text + "_", new Font(FontFamily.GenericSansSerif, 20), brush, 100, 30);

			double letterPercentageRadius = 75; //percent of radius height where letter is drawn

			int arcCenterX = area.Size.Width / 2;
			int arcCenterY = area.Size.Height/2;
			// The ring diameter is PercentOfScreenHeight percent of the area height. For a height
			// of 1000 and a value of 80, the radius is 400 and the inner radius is 160.
			int arcRadius = (int)(((decimal)AdditionalSettings.PercentOfScreenHeight / 100 * area.Size.Height) / 2);
			int arcInnerRadius = (int)(arcRadius * (decimal)0.4);

			Rectangle arcRectangle = new Rectangle(
			area.Size.Width / 2 - arcRadius,
			area.Size.Height / 2 - arcRadius,
			2 * arcRadius,
			2 * arcRadius);

			Rectangle innerArcRectangle = new Rectangle(
			area.Size.Width / 2 - arcInnerRadius,
			area.Size.Height / 2 - arcInnerRadius,
			2 * arcInnerRadius,
			2 * arcInnerRadius);

			float angle = 360.0f / _letterColors.Count;

			Pen pen = new Pen(Color.White, 1);
			SolidBrush arcBrush = new SolidBrush(Color.Yellow);
            Dictionary<char, Color>.Enumerator _letterColors_enumerator = _letterColors.GetEnumerator();
			// Centres the first sector on initialAngle by starting half its width earlier. For 32
			// letters at weight 1 it starts at initialAngle - 5.625.
			float startAngle = initialAngle - buttonCurrentSizeWeights[0] * angle / 2;

			// Order matters here. drawCornerButtons creates cornerButtons before
			// defineButtonRegions registers them, defineRegions creates regionsManager before any
			// other region is added, and defineButtonRegions creates capsLockButton, which the
			// label loop below reads.
			if(IsFirstDraw)
			{
				drawCornerButtons(g, area, arcRectangle, true);
				defineRegions(g, area, startAngle - initialAngle);
				defineButtonRegions(g, area);
				IsFirstDraw=false;
			}
			else
			{
				// Gets the start relative to initialAngle. updateRegions adds initialAngle back to
				// each angle itself.
				updateRegions(area, startAngle - initialAngle, g);
				drawCornerButtons(g, area, arcRectangle);
			}
			
			for (int i = 0; i < _letterColors.Count; i++)
			{
                // The enumerator moves in step with i, so the colour and the letter belong to
                // buttons[i] and to weight i.
                _letterColors_enumerator.MoveNext();
				arcBrush.Color = _letterColors_enumerator.Current.Value;
				float buttonAngle = buttonCurrentSizeWeights[i] * angle;
				g.FillPie(arcBrush, arcRectangle, startAngle, buttonAngle);
				g.DrawPie(pen, arcRectangle, startAngle, buttonAngle);

				float middleAngle = startAngle - initialAngle + buttonAngle / 2;

				buttons[i].StartAngle = startAngle;
				buttons[i].EndAngle = startAngle + buttonAngle;
				// calculatInitialAngle compares its recomputed middle against this value, so it
				// must hold the angle last drawn.
				buttons[i].MiddleAngle = middleAngle + initialAngle;

				// Sectors shrunk below 3 degrees get no label. Sectors whose weight is 0 during a
				// zoom vanish completely.
				if (buttonAngle > 3)
				{
					// Adding 90 degrees and swapping sine and cosine makes x = r·cos(middle) and
					// screen y = centre + r·sin(middle), which matches GDI's clockwise angles. A
					// middle of 0 puts the label right of the centre, and a middle of 90 puts it
					// below.
					double angleRad = (middleAngle + initialAngle + 90) * Math.PI / 180;
					float letterX = (float)(arcRadius * (letterPercentageRadius / 100) * Math.Sin(angleRad));
					float letterY = (float)(arcRadius * (letterPercentageRadius / 100) * Math.Cos(angleRad));
					string letter = _letterColors_enumerator.Current.Key.ToString();
					g.DrawString(capsLockButton.IsPressedOn ? letter.ToUpper() : letter.ToLower(), Settings.BaseFont, new SolidBrush(Settings.DefaultLetterColor), arcCenterX + letterX - Settings.BaseFont.Size / 2, arcCenterY - letterY - Settings.BaseFont.Size / 2);

					if (AdditionalSettings.ShowGhostLetters)
					{
						// Ghost labels sit at the ring radius plus 6% of the area height, in grey,
						// outside the coloured ring.
						float ghostX = (float)((arcRadius + area.Size.Height * 0.06) * Math.Sin(angleRad));
						float ghostY = (float)((arcRadius + area.Size.Height * 0.06) * Math.Cos(angleRad));
						g.DrawString(capsLockButton.IsPressedOn ? letter.ToUpper() : letter.ToLower(), Settings.BaseFont, Brushes.DimGray, arcCenterX + ghostX - Settings.BaseFont.Size / 2, arcCenterY - ghostY - Settings.BaseFont.Size / 2);
					}
					
				}

				startAngle += buttonAngle;

			}

			_letterColors_enumerator.Dispose();
			arcBrush.Color = Color.White;
			// A white disc covers the inner 40% of the radius, turning the pie into a ring. That
			// disc is the centre region.
			g.FillEllipse(arcBrush, innerArcRectangle);

			StringFormat arcTextFormat = new StringFormat();
			arcTextFormat.Alignment = StringAlignment.Center;
				arcTextFormat.LineAlignment = StringAlignment.Center;

			if (this.AdditionalSettings.BackspaceOutsideOfCircle)
			{
				// Shows the last word together with its leading space, so "ala ma" gives " ma".
				// When there is no space, or the only space is at index 0, the whole text is
				// shown.
				int lastIndexOfSpace = Text.LastIndexOf(" ");
				string displayText = Text;
				if(lastIndexOfSpace > 0)
				{
					displayText = Text.Substring(lastIndexOfSpace, Text.Length - lastIndexOfSpace);
				} 

				g.DrawString(displayText, Settings.BaseFont, Brushes.Black, arcCenterX, arcCenterY, arcTextFormat);
			}
			else
			{
				// Without the outside backspace, the centre is the backspace. It shows the word
				// about to be shortened only while gaze is on it.
				if (isBackspaceFocused && !String.IsNullOrEmpty(this.Text))
				{
					int lastIndexOfSpace = Text.LastIndexOf(" ");
					string displayText = Text;
					if(lastIndexOfSpace > 0)
					{
						displayText = Text.Substring(lastIndexOfSpace, Text.Length - lastIndexOfSpace);
					} 

					// A text ending in a space gives a blank last word, so the label stays.
					if(!String.IsNullOrWhiteSpace(displayText))
					{
						g.DrawString(displayText, Settings.BaseFont, Brushes.Black, arcCenterX, arcCenterY, arcTextFormat);
					}
					else
					{
						g.DrawString("BACKSPACE", Settings.BaseFont, Brushes.Black, arcCenterX, arcCenterY, arcTextFormat);
					}
				}
				else
				{
					g.DrawString("BACKSPACE", Settings.BaseFont, Brushes.Black, arcCenterX, arcCenterY, arcTextFormat);
				}
			}

			// The label is centred on the button. The button itself is vertically centred on the
			// area's middle.
			int capsLockButtonCenterX = (capsLockButton.X + capsLockButton.X + capsLockButton.Width) / 2;
			int capsLockButtonCenterY = area.Size.Height / 2;
			Rectangle capsLockButtonRect = new Rectangle(capsLockButton.X, capsLockButton.Y, capsLockButton.Width, capsLockButton.Height);
			g.DrawRectangle(new Pen(capsLockButton.IsPressedOn ? capsLockButton.FocusedColor : capsLockButton.UnFocusedColor, 5), capsLockButtonRect);
			g.DrawString(capsLockButton.IsPressedOn ? "CAPS LOCK".ToUpper() : "CAPS LOCK".ToLower(), Settings.BaseFont, new SolidBrush(Settings.DefaultLetterColor), capsLockButtonCenterX, capsLockButtonCenterY, arcTextFormat);

			int blankButtonCenterX = (blankButton.X + blankButton.X + blankButton.Width) / 2;
			int blankButtonCenterY = area.Size.Height / 2;
            Rectangle blankButtonRect = new Rectangle(blankButton.X, blankButton.Y, blankButton.Width, blankButton.Height);
            g.DrawRectangle(new Pen(blankButton.IsSelecting ? blankButton.FocusedColor : blankButton.UnFocusedColor, 5), blankButtonRect);
			// The blank button shows a suggested word only in the mode where defineButtonRegions
			// gives it the suggestion handlers.
			if (this.AdditionalSettings.BackspaceOutsideOfCircle && this.Settings.SuggestionsEnabled)
			{
				g.DrawString(blankButton.Word, Settings.BaseFont, new SolidBrush(Settings.SuggestionTextColor), blankButtonCenterX, blankButtonCenterY, arcTextFormat);
			}
			else
			{
				g.DrawString("BLANK SPACE", Settings.BaseFont, new SolidBrush(Settings.DefaultLetterColor), blankButtonCenterX, blankButtonCenterY, arcTextFormat);
			}

			// Outlines the outer edge of the accepting ring. Its inner edge is the ring's own
			// border.
			if (AdditionalSettings.EnableAdditionalAcceptingArea)
			{
				int additionalAccectingAreaRadius = additionalAcceptingArea.OuterRadius;
				Rectangle arcRectangleForCircleArea = new Rectangle(arcCenterX - additionalAccectingAreaRadius, arcCenterY - additionalAccectingAreaRadius, 2 * additionalAccectingAreaRadius, 2 * additionalAccectingAreaRadius);

				g.DrawArc(new Pen(Brushes.Gray, 3), arcRectangleForCircleArea, 0, 360);
			}
			
		}

		public void Dispose()
		{
			regionsManager.RemoveAllRegions();
			regionsManager = null;	
			GC.Collect();
		}

		/// <summary>
		/// Moves every current weight by one step towards its target. The step is (target -
		/// initial) / steps, so after `steps` calls, current equals target up to float rounding,
		/// provided initial is not changed in between.
		/// </summary>
		private void calculateCurrentWeight(int regionId, float weight, int steps)
		{
			int numberOfRegions = _letterColors.Count;
			for (int i = 0; i < numberOfRegions; i++)
			{
				float weightMove = (buttonTargetSizeWeights[i] - buttonInitialSizeWeights[i]) / steps;
				buttonCurrentSizeWeights[i] += weightMove;
			}

		}

		/// <summary>
		/// Sets the target weights for zooming regionId to weight, spreading the rest over
		/// NumberOfNeighbours sectors on each side. For 32 letters, a weight of 16 and 2 neighbours
		/// per side, each neighbour gets (32 - 16) / 4 = 4 and every other sector gets 0, so the
		/// sum stays 32. A weight of 1 gives every sector 1.
		/// </summary>
		private void calculateTargetWeight(int regionId, float weight, int steps)
		{
			int numberOfRegions = _letterColors.Count;
			float neighbourWeight = weight == 1f ? 1f : (numberOfRegions - weight) / (2 * AdditionalSettings.NumberOfNeighbours);
			float nonNeighbourWeight = ((numberOfRegions - weight - 2 * AdditionalSettings.NumberOfNeighbours * (neighbourWeight)) / (numberOfRegions - 1 - 2 * AdditionalSettings.NumberOfNeighbours));

			List<int> buttonNeigbourIds = getNeighboursRegionIds(regionId, AdditionalSettings.NumberOfNeighbours, numberOfRegions);

			for (int i = 0; i < numberOfRegions; i++)
			{
				if (i == regionId)
				{
					buttonTargetSizeWeights[i] = weight;
				}
				else if (buttonNeigbourIds.Contains(i))
				{
					buttonTargetSizeWeights[i] = neighbourWeight;
				}
				else
				{
					// Weights under 0.1 become 0, which hides those sectors and their labels.
					buttonTargetSizeWeights[i] = nonNeighbourWeight < 0.1f ? 0.0f : nonNeighbourWeight;
				}
			}
		}

		/// <summary>
		/// Resting layout used when suggestions are on: each suggested letter gets weight 2, and
		/// the others share what is left. For 30 letters with 3 suggested, the others get (30 - 6)
		/// / 27 ≈ 0.889, so the sum is again 30. With no suggestions, every weight is 1.
		/// </summary>
		private void calculateTargetWeightWithLetterSuggestion(int regionId, float weight, int steps)
		{
			int numberOfRegions = _letterColors.Count;
			int suggestionMargin = 2;
			int numberOfSuggestedRegions = buttons.Where(b => b.IsSuggested).Count();
			float nonSuggestedWeight = numberOfSuggestedRegions > 0 ? ((numberOfRegions - (float)numberOfSuggestedRegions * suggestionMargin) / (numberOfRegions - (float)numberOfSuggestedRegions)) : 1;

			for (int i = 0; i < numberOfRegions; i++)
			{
				if (weight == 1f && buttons[i].IsSuggested)
				{
					buttonTargetSizeWeights[i] = suggestionMargin;
				}
				else
				{
					buttonTargetSizeWeights[i] = nonSuggestedWeight;
				}
			}

			float sum = 0f;
			foreach(float o in buttonTargetSizeWeights)
			{
				sum += o;
			}
		}
	

		/// <summary>
		/// Marks each point with a 6 by 6 red square centred on it.
		/// </summary>
		private void drawPoints(List<Point> points, Graphics g)
		{
			foreach (Point point in points)
			{
				g.FillRectangle(new SolidBrush(Color.Red), new RectangleF(point.X - 3, point.Y - 3, 6, 6));
			}
		}

		/// <summary>
		/// Draws the four corner buttons around the top and bottom edges of the ring's bounding
		/// box, at a third of the area height. On the first call it also creates their
		/// SuggestionButton entries.
		/// </summary>
		private void drawCornerButtons(Graphics g, Rectangle area, Rectangle circleExtRectangle, bool isFirstDraw = false)
		{
			// Both side margins are 2.5% of the width. The right buttons are placed by subtracting
			// from the area width.
			int leftButtonX = (int)(0.025 * area.Size.Width);
			int rightButtonX = (int)(0.025 * area.Size.Width);
			int rectHeight2 = area.Size.Height / 3;
			int rectWidth2 = area.Size.Width / 5;

			// The left pair exists only with suggestions, and the right pair also exists when the
			// backspace is outside the circle. This decides which indexes the right buttons take
			// in cornerButtons.
			if (Settings.SuggestionsEnabled)
			{
				drawLeftTopCornerButton(g, leftButtonX, circleExtRectangle.Y, 300, rectHeight2, rectWidth2, circleExtRectangle.Y, 100, rectHeight2, isFirstDraw);
				drawLeftBottomCornerButton(g, leftButtonX, circleExtRectangle.Y + circleExtRectangle.Height - rectHeight2, 300, rectHeight2, rectWidth2, circleExtRectangle.Y + circleExtRectangle.Height - rectHeight2, 100, rectHeight2, isFirstDraw);
			}

			if (Settings.SuggestionsEnabled || AdditionalSettings.BackspaceOutsideOfCircle)
			{
				drawRightTopCornerButton(g, area.Size.Width - rightButtonX - 300, circleExtRectangle.Y, 300, rectHeight2, area.Size.Width - rightButtonX - rectWidth2 - 50, circleExtRectangle.Y, 100, rectHeight2, isFirstDraw);
				drawRightBottomCornerButton(g, area.Size.Width - rightButtonX - 300, circleExtRectangle.Y + circleExtRectangle.Height - rectHeight2, 300, rectHeight2, area.Size.Width - rightButtonX - rectWidth2 - 50, circleExtRectangle.Y + circleExtRectangle.Height - rectHeight2, 100, rectHeight2, isFirstDraw);
			}

		}

		/// <summary>
		/// Draws a curved band from two upper-left quarter arcs, a wide one 300 pixels wide and a
		/// narrow one 100 pixels wide, joined by lines at their top and left ends. The suggestion
		/// word goes in the band's upper quarter.
		/// </summary>
		private void drawLeftTopCornerButton(Graphics g, int rectX1, int rectY1, int rectWidth1, int rectHeight1, int rectX2, int rectY2, int rectWidth2, int rectHeight2, bool isFirstDraw)
		{
			if (isFirstDraw)
			{
				// The gaze rectangle runs from the band's left edge to the middle of the narrow
				// ellipse, over the top half of its height.
				cornerButtons.Add(new SuggestionButton { X = rectX1, Y = rectY1, Width = rectX2 - rectX1 + rectWidth2 / 2, Height = rectHeight2 / 2, UnFocusedColor = Settings.SuggestionTextColor, FocusedColor = Color.Yellow });
			}
			
			Pen pen1 = new Pen(cornerButtons[0].IsSelecting ? cornerButtons[0].FocusedColor : cornerButtons[0].UnFocusedColor, 5);
			// A GDI start of -180 with a 90-degree sweep traces the upper-left quarter of the
			// ellipse.
			g.DrawArc(pen1, new Rectangle(rectX1, rectY1, rectWidth1, rectHeight1), -180, 90);

			g.DrawLine(pen1, new System.Drawing.Point(rectX1 + rectWidth1 / 2, rectY1), new System.Drawing.Point(rectX2 + rectWidth2 / 2, rectY1));

			g.DrawArc(pen1, new Rectangle(rectX2, rectY2, rectWidth2, rectHeight2), -180, 90);

			g.DrawLine(pen1, new System.Drawing.Point(rectX1, rectY1 + rectHeight1 / 2), new System.Drawing.Point(rectX2, rectY1 + rectHeight2 / 2));
			StringFormat textFormat = new StringFormat();
			textFormat.Alignment = StringAlignment.Center;
			textFormat.LineAlignment = StringAlignment.Center;
			int textCenterX = (rectX1 + rectX2) / 2;
			int textCenterY = rectY1 + rectHeight1/4;
			g.DrawString(cornerButtons[0].Word, Settings.BaseFont, new SolidBrush(Settings.SuggestionTextColor), textCenterX, textCenterY, textFormat);

		}

		private void drawLeftBottomCornerButton(Graphics g, int rectX1, int rectY1, int rectWidth1, int rectHeight1, int rectX2, int rectY2, int rectWidth2, int rectHeight2, bool isFirstDraw)
		{
			if (isFirstDraw)
			{
				// The bottom button's rectangle starts halfway down the ellipses, so it covers the
				// lower half.
				cornerButtons.Add(new SuggestionButton { X = rectX1, Y = rectY1 + rectHeight1 / 2, Width = rectX2 - rectX1 + rectWidth2 / 2, Height = rectHeight2 / 2, UnFocusedColor = Settings.SuggestionTextColor, FocusedColor = Color.Yellow });
			}
			
			Pen pen1 = new Pen(cornerButtons[1].IsSelecting ? cornerButtons[1].FocusedColor : cornerButtons[1].UnFocusedColor, 5);
			// A start of 90 with a 90-degree sweep traces the lower-left quarter.
			g.DrawArc(pen1, new Rectangle(rectX1, rectY1, rectWidth1, rectHeight1), 90, 90);

			g.DrawLine(pen1, new System.Drawing.Point(rectX1, rectY1 + rectHeight1 / 2), new System.Drawing.Point(rectX2, rectY1 + rectHeight2 / 2));

			g.DrawArc(pen1, new Rectangle(rectX2, rectY2, rectWidth2, rectHeight2), 90, 90);

			g.DrawLine(pen1, new System.Drawing.Point(rectX1 + rectWidth1 / 2, rectY1 + rectHeight1), new System.Drawing.Point(rectX2 + rectWidth2 / 2, rectY1 + rectHeight2));
			StringFormat textFormat = new StringFormat();
			textFormat.Alignment = StringAlignment.Center;
			textFormat.LineAlignment = StringAlignment.Center;
			int textCenterX = (rectX1 + rectX2) / 2;
			int textCenterY = rectY2 + 3 * rectHeight2 / 4;
			g.DrawString(cornerButtons[1].Word, Settings.BaseFont, new SolidBrush(Settings.SuggestionTextColor), textCenterX, textCenterY, textFormat);
		}

		/// <summary>
		/// Mirrors the left top band on the right, using upper-right quarter arcs. In the
		/// outside-backspace mode it acts as the backspace instead of a suggestion.
		/// </summary>
		private void drawRightTopCornerButton(Graphics g, int rectX1, int rectY1, int rectWidth1, int rectHeight1, int rectX2, int rectY2, int rectWidth2, int rectHeight2, bool isFirstDraw)
		{
			if (isFirstDraw)
			{
				cornerButtons.Add(new SuggestionButton { X = rectX2 + rectWidth2 / 2, Y = rectY2, Width = rectX1 + rectWidth1 / 2 - rectX2 + rectWidth2 / 2, Height = rectHeight2 / 2, UnFocusedColor = AdditionalSettings.BackspaceOutsideOfCircle ? Color.White : Settings.SuggestionTextColor, FocusedColor = Color.Yellow });
			}

			// Without suggestions the left pair is not created, so this button is cornerButtons[0]
			// rather than [2].
			SuggestionButton spaceButton = Settings.SuggestionsEnabled ? cornerButtons[2] : cornerButtons[0];
			Pen pen1 = new Pen(spaceButton.IsSelecting ? spaceButton.FocusedColor : spaceButton.UnFocusedColor, 5);
			g.DrawArc(pen1, new Rectangle(rectX1, rectY1, rectWidth1, rectHeight1), -90, 90);

			g.DrawLine(pen1, new System.Drawing.Point(rectX1 + rectWidth1 / 2, rectY1), new System.Drawing.Point(rectX2 + rectWidth2 / 2, rectY1));

			g.DrawArc(pen1, new Rectangle(rectX2, rectY2, rectWidth2, rectHeight2), -90, 90);

			g.DrawLine(pen1, new System.Drawing.Point(rectX1 + rectWidth1, rectY1 + rectHeight1 / 2), new System.Drawing.Point(rectX2 + rectWidth2, rectY1 + rectHeight2 / 2));
			StringFormat textFormat = new StringFormat();
			textFormat.Alignment = StringAlignment.Center;
			textFormat.LineAlignment = StringAlignment.Center;
			int textCenterX = (rectX1 + rectX2) / 2 + (rectWidth1 + rectWidth2) / 2;
			int textCenterY = rectY1 + rectHeight1/4;
			if (!AdditionalSettings.BackspaceOutsideOfCircle)
			{
				g.DrawString(spaceButton.Word, Settings.BaseFont, new SolidBrush(Settings.SuggestionTextColor), textCenterX, textCenterY, textFormat);
			}
			else
			{
                // Same last-word display as the centre label, used when the backspace lives here.
                if (isBackspaceFocused && !String.IsNullOrEmpty(this.Text))
                {
                    int lastIndexOfSpace = Text.LastIndexOf(" ");
                    string displayText = Text;
                    if (lastIndexOfSpace > 0)
                    {
                        displayText = Text.Substring(lastIndexOfSpace, Text.Length - lastIndexOfSpace);
                    }

                    if (!String.IsNullOrWhiteSpace(displayText))
                    {
                        g.DrawString(displayText, Settings.BaseFont, new SolidBrush(Settings.DefaultLetterColor), textCenterX, textCenterY, textFormat);
                    }
                    else
                    {
                        g.DrawString("BACKSPACE", Settings.BaseFont, new SolidBrush(Settings.DefaultLetterColor), textCenterX, textCenterY, textFormat);
                    }
                }
                else
                {
                    g.DrawString("BACKSPACE", Settings.BaseFont, new SolidBrush(Settings.DefaultLetterColor), textCenterX, textCenterY, textFormat);
                }
			}

		}

		/// <summary>
		/// Lower-right band. In the outside-backspace mode it is the space button and shows "SPACE"
		/// instead of a word.
		/// </summary>
		private void drawRightBottomCornerButton(Graphics g, int rectX1, int rectY1, int rectWidth1, int rectHeight1, int rectX2, int rectY2, int rectWidth2, int rectHeight2, bool isFirstDraw)
		{
			if (isFirstDraw)
			{
				cornerButtons.Add(new SuggestionButton { X = rectX2, Y = rectY1 + rectHeight1 / 2, Width = rectX1 + rectWidth1 / 2 - rectX2 + rectWidth2 / 2, Height = rectHeight2 / 2, UnFocusedColor = AdditionalSettings.BackspaceOutsideOfCircle ? Color.White : Settings.SuggestionTextColor , FocusedColor = Color.Yellow});
			}
			
			// Index 3 with suggestions on, index 1 without them, because the left pair is not
			// created then.
			SuggestionButton spaceButton = Settings.SuggestionsEnabled ? cornerButtons[3] : cornerButtons[1];
			Pen pen1 = new Pen(spaceButton.IsSelecting ? spaceButton.FocusedColor : spaceButton.UnFocusedColor, 5);
			g.DrawArc(pen1, new Rectangle(rectX1, rectY1, rectWidth1, rectHeight1), 0, 90);

			g.DrawLine(pen1, new System.Drawing.Point(rectX1 + rectWidth1 / 2, rectY1 + rectHeight1), new System.Drawing.Point(rectX2 + rectWidth2 / 2, rectY1 + rectHeight2));
			g.DrawArc(pen1, new Rectangle(rectX2, rectY2, rectWidth2, rectHeight2), 0, 90);

			g.DrawLine(pen1, new System.Drawing.Point(rectX1 + rectWidth1, rectY1 + rectHeight1 / 2), new System.Drawing.Point(rectX2 + rectWidth2, rectY1 + rectHeight2 / 2));
			
			StringFormat textFormat = new StringFormat();
			textFormat.Alignment = StringAlignment.Center;
			textFormat.LineAlignment = StringAlignment.Center;
			int textCenterX = (rectX1 + rectX2) / 2 + (rectWidth1 + rectWidth2) / 2;
			int textCenterY = rectY1 + 3 * rectHeight1 / 4;
			if (!AdditionalSettings.BackspaceOutsideOfCircle)
			{
				g.DrawString(spaceButton.Word, Settings.BaseFont, new SolidBrush(Settings.SuggestionTextColor), textCenterX, textCenterY, textFormat);
			}
			else
			{
				g.DrawString("SPACE", Settings.BaseFont, new SolidBrush(Settings.DefaultLetterColor), textCenterX, textCenterY, textFormat);
			}
		}
	

		/// <summary>
		/// Keeps the zoomed sector still while weights change. It recomputes the sector's middle
		/// from the current weights with the old initialAngle and shifts initialAngle by the change
		/// from the last drawn middle. For example, if the middle moved from 90 to 135,
		/// initialAngle drops by 45.
		/// </summary>
		private void calculatInitialAngle(int regionId)
		{
			float angle = 360.0f / _letterColors.Count;
            Dictionary<char, Color>.Enumerator _letterColors_enumerator = _letterColors.GetEnumerator();
			CircleKeyboardButton button = buttons[regionId];
			float startAngle = initialAngle - buttonCurrentSizeWeights[0] * angle / 2;
			float centerAngle = 0f;

            for (int i = 0; i < _letterColors.Count; i++)
            {
                _letterColors_enumerator.MoveNext();
				float buttonAngle = buttonCurrentSizeWeights[i] * angle;
				float middleAngle = startAngle - initialAngle + buttonAngle / 2;

				if(i == regionId || i == regionId - 1 || i == regionId + 1)
				{
					if (i == regionId)
						centerAngle = middleAngle + initialAngle;
				}
				
				startAngle += buttonAngle;	
			}
		
			float angle_diff = centerAngle - button.MiddleAngle;
			this.initialAngle -= angle_diff;
		}

		/// <summary>
		/// Creates the region manager and registers one polygon per letter sector, in dictionary
		/// order. It therefore has to run before any other AddRegion call. startAngle is relative
		/// to initialAngle, which is not added here.
		/// </summary>
		private void defineRegions(Graphics graphics, Rectangle area, float startAngle)
		{
			float angle = 360.0f / _letterColors.Count;
			int arcRadius = (int)(((decimal)AdditionalSettings.PercentOfScreenHeight / 100 * area.Size.Height) / 2);
			int arcInnerRadius = (int)(arcRadius * (decimal)0.4);
			regionsManager = new GazeDwellTimeControlsManager(Settings.Eyetracker, filter, Settings.DwellTime, Settings.ActivationTime, Settings.EyeSide, Settings.InitialInactivityTime, GazeDwellTimeControlsManager.ManagerControlType.RingControl, null);

            Dictionary<char, Color>.Enumerator _letterColors_enumerator = _letterColors.GetEnumerator();

			for (int i = 0; i < _letterColors.Count; i++)
			{
                _letterColors_enumerator.MoveNext();
				float endAngle = startAngle + buttonCurrentSizeWeights[i] * angle;
				// Inner arc points, then outer arc points running back, 51 each, form the outline of
				// the sector.
				List<Point> outerArcPoints = generatePointsOnArc(endAngle + 90, startAngle + 90, 50, arcRadius, area);
				List<Point> innerArcPoints = generatePointsOnArc(startAngle + 90, endAngle + 90, 50, arcInnerRadius, area);

				List<Point> polygonPoints = new List<Point>();
				polygonPoints.AddRange(innerArcPoints);
				polygonPoints.AddRange(outerArcPoints);

				Polygon polygon = new Polygon(polygonPoints.ToArray());
				int letterRegionId = regionsManager.AddRegion(polygon, false, regionReaction, regionActivate, regionReturnToNormal);

                string letter = _letterColors_enumerator.Current.Key.ToString();
				// On the first draw capsLockButton does not exist yet, so the stored letters are
				// lower case.
				CircleKeyboardButton button = new CircleKeyboardButton(letterRegionId, capsLockButton != null && capsLockButton.IsPressedOn ? letter.ToUpper() : letter.ToLower());
				buttons.Add(button);
					
				startAngle += buttonCurrentSizeWeights[i] * angle;

			}

			_letterColors_enumerator.Dispose();
		}


		/// <summary>
		/// Registers the centre disc, the area outside the ring, the corner buttons, the caps-lock
		/// and blank buttons and the accepting ring. It needs cornerButtons filled and
		/// regionsManager created beforehand.
		/// </summary>
		private void defineButtonRegions(Graphics graphics, Rectangle area)
		{
			int arcRadius = (int)(((decimal)AdditionalSettings.PercentOfScreenHeight / 100 * area.Size.Height) / 2);
			int arcInnerRadius = (int)(arcRadius * (decimal)0.4);
			int arcOuterRadius = arcRadius + AdditionalSettings.AdditionalAcceptingAreaWidth;

			List<Point> innerCirclePoints = generatePointsOnArc(0, 360, 50, arcInnerRadius, area);
			Polygon innerCircle = new Polygon(innerCirclePoints.ToArray());
			Action<int, RegionStateChangedEventArgs> backspaceReaction = regionBackspaceReaction;

            if (AdditionalSettings.BackspaceOutsideOfCircle)
            {
				backspaceReaction = null;
            }

			// With the backspace moved outside, dwelling on the centre only shrinks the zoomed
			// sector back, like looking outside the ring.
			if (AdditionalSettings.BackspaceOutsideOfCircle)
			{
				regionsManager.AddRegion(innerCircle, true, null, regionOuterActivate);
			}
			else
			{
				regionsManager.AddRegion(innerCircle, true, backspaceReaction, regionBackspaceActivate, regionBackspaceReturnToNormal);
			}

			// The outside region joins the ring's edge, or the accepting ring's outer edge when
			// that is enabled, to a circle whose radius exceeds the area width. It therefore
			// covers the rest of the screen around the keyboard.
			List<Point> outerCirclePoints = generatePointsOnArc(0, 360, 50, AdditionalSettings.EnableAdditionalAcceptingArea ? arcOuterRadius : arcRadius, area);
			List<Point> boundryCirclePoints = generatePointsOnArc(0, 360, 50, arcRadius + area.Size.Width, area);
			List<Point> outerMidPoints = new List<Point>();
			outerMidPoints.AddRange(outerCirclePoints);
			outerMidPoints.AddRange(boundryCirclePoints);
			Polygon outerCircle = new Polygon(outerMidPoints.ToArray());
			regionsManager.AddRegion(outerCircle, false, null, regionOuterActivate);

			

			if (Settings.SuggestionsEnabled || AdditionalSettings.BackspaceOutsideOfCircle)
			{
				for (int i = 0; i < cornerButtons.Count; i++)
				{
					SuggestionButton cornerButton = cornerButtons[i];
					defineCornerButtonRegion(cornerButton, cornerButton.X, cornerButton.Y, cornerButton.Width, cornerButton.Height, i);
				}
			}

			// Caps lock is 17.5% of the width by 16% of the height, 2.5% from the left edge, and
			// vertically centred.
			int capsLockButtonWidth = (int)(area.Size.Width * 0.175);
			int capsLockButtonHeight = (int)(area.Size.Height * 0.16);
			int capsLockButtonX = (int)(area.Size.Width * 0.025);
			int capsLockButtonY = area.Size.Height / 2 - capsLockButtonHeight / 2;

			BrivaRix.Geometry.Rectangle capsLockButtonRect = new BrivaRix.Geometry.Rectangle(capsLockButtonX, capsLockButtonY, capsLockButtonWidth, capsLockButtonHeight);
			
			capsLockButton = new SpecialButton {X = capsLockButtonX, Y = capsLockButtonY, Width = capsLockButtonWidth, Height = capsLockButtonHeight, FocusedColor = Color.Yellow, UnFocusedColor = Color.White};
			regionsManager.AddRegion(capsLockButtonRect, false, regionCapsLockButtonRecation, null);

			int blankButtonWidth = (int)(area.Size.Width * 0.175);
			int blankButtonHeight = (int)(area.Size.Height * 0.16);
			int blankButtonX = area.Size.Width - blankButtonWidth - (int)(area.Size.Width * 0.025);
			int blankButtonY = area.Size.Height / 2 - blankButtonHeight / 2;

            Action<int, RegionStateChangedEventArgs> suggestionButtonReaction = null;
			Action<int, RegionStateChangedEventArgs> suggestionButtonActivation = null;
			Action<int, RegionStateChangedEventArgs> suggestionButtonReturnToNormal = null;

			blankButton = new SuggestionButton { X = blankButtonX, Y = blankButtonY, Width = blankButtonWidth, Height = blankButtonHeight, FocusedColor = Color.Yellow, UnFocusedColor = this.AdditionalSettings.BackspaceOutsideOfCircle && this.Settings.SuggestionsEnabled ? Settings.SuggestionTextColor : Color.White };
			// Only in this mode does the blank button react to gaze. Otherwise its region is
			// registered without handlers.
			if(this.AdditionalSettings.BackspaceOutsideOfCircle && this.Settings.SuggestionsEnabled)
			{
				suggestionButtonReaction = regionSuggestionButtonReaction;
				suggestionButtonActivation = regionSuggestionButtonActivate;
				suggestionButtonReturnToNormal = regionSuggestionButtonReturnToNormal;
			}

			blankButton.RegionId = regionsManager.AddRegion(new BrivaRix.Geometry.Rectangle(blankButton.X, blankButton.Y, blankButton.Width, blankButton.Height), false, suggestionButtonReaction, suggestionButtonActivation, suggestionButtonReturnToNormal);
			// Appending the blank button to cornerButtons lets suggestionsChanged give it a word
			// and lets the suggestion handlers find it by RegionId.
			if(this.AdditionalSettings.BackspaceOutsideOfCircle)
			{
				cornerButtons.Add(blankButton);
			}


			// The accepting ring is registered even when it is disabled.
			// regionAcceptingButtonActivate checks the setting itself.
			List<Point> innerAcceptingPoints = generatePointsOnArc(0, 360, 50, arcRadius, area);
			List<Point> outerAcceptingPoints = generatePointsOnArc(0, 360, 50, arcOuterRadius, area);
			List<Point> points = new List<Point>();
			points.AddRange(innerAcceptingPoints);
			points.AddRange(outerAcceptingPoints);
			Polygon acceptingAreaPolygon = new Polygon(points.ToArray());

			int acceptingAreaRegionId = regionsManager.AddRegion(acceptingAreaPolygon, false, null, regionAcceptingButtonActivate);

			additionalAcceptingArea = new RingButton { RegionId = acceptingAreaRegionId, InnerRadius = arcRadius, OuterRadius = arcOuterRadius };
		}

		/// <summary>
		/// Chooses handlers by the button's index in cornerButtons. With suggestions and the
		/// outside backspace, index 2 is the backspace, index 3 is the space and the rest are
		/// suggestions. With suggestions alone, all are suggestions. With only the outside
		/// backspace, 0 is the backspace and 1 is the space.
		/// </summary>
		private void defineCornerButtonRegion(SuggestionButton button, int x, int y, int width, int height, int i)
		{
			Action<int, RegionStateChangedEventArgs> reaction = null;
			Action<int, RegionStateChangedEventArgs> activation = null;
			Action<int, RegionStateChangedEventArgs> returnToNormal= null;
			if (this.Settings.SuggestionsEnabled)
			{
				if (this.AdditionalSettings.BackspaceOutsideOfCircle)
				{
					if (i == 2)
					{
						reaction = regionBackspaceReaction;
						activation = regionBackspaceActivate;
						returnToNormal = regionBackspaceReturnToNormal;
					}
					else if (i == 3)
					{
						reaction = regionSpaceReaction;
					}
					else
					{
						reaction = regionSuggestionButtonReaction;
						activation = regionSuggestionButtonActivate;
						returnToNormal = regionSuggestionButtonReturnToNormal;
					}
				}
				else
				{
					reaction = regionSuggestionButtonReaction;
					activation = regionSuggestionButtonActivate;
					returnToNormal = regionSuggestionButtonReturnToNormal;
				}
					
			}
			else
			{
				if (this.AdditionalSettings.BackspaceOutsideOfCircle)	
				{
					if (i == 0)
					{
						reaction = regionBackspaceReaction;
						activation = regionBackspaceActivate;
						returnToNormal = regionBackspaceReturnToNormal;
					}
					if (i == 1)
					{
						reaction = regionSpaceReaction;
					}
				}
			}

			int regionId = regionsManager.AddRegion(new BrivaRix.Geometry.Rectangle(x, y, width, height), true, reaction, activation, returnToNormal);
			button.RegionId = regionId;
		}

		/// <summary>
		/// Rebuilds each letter polygon from the current weights and initialAngle and replaces the
		/// region at index i. It assumes letter i was registered as region i.
		/// </summary>
		private void updateRegions(Rectangle area, float startAngle, Graphics g = null)
		{
			float angle = 360.0f / _letterColors.Count;
			int arcRadius = (int)(((decimal)AdditionalSettings.PercentOfScreenHeight / 100 * area.Size.Height) / 2);
			int arcInnerRadius = (int)(arcRadius * (decimal)0.4);

			Dictionary<char, Color>.Enumerator _letterColors_enumerator = _letterColors.GetEnumerator();
			for (int i = 0; i < _letterColors.Count; i++)
			{
                _letterColors_enumerator.MoveNext();
				float endAngle = startAngle + buttonCurrentSizeWeights[i] * angle;
				// The outer arc runs from the end back to the start, with 51 points, while the
				// inner arc runs forwards with 21 points. Together with the edge points they trace
				// the outline in one direction.
				List<Point> outerArcPoints = generatePointsOnArc(endAngle + this.initialAngle + 90, startAngle + this.initialAngle + 90, 50, arcRadius, area);
				List<Point> innerArcPoints = generatePointsOnArc(startAngle + this.initialAngle + 90, endAngle + this.initialAngle + 90, 20, arcInnerRadius, area);
				
				// Points along both straight edges of the sector, each between the arc ends it
				// joins: outwards at the end, inwards at the start.
				List<Point> startEdgePoints = generatePointsOnRadius(startAngle + this.initialAngle + 90, 10, arcRadius, arcInnerRadius, area);
				List<Point> endEdgePoints = generatePointsOnRadius(endAngle + this.initialAngle + 90, 10, arcInnerRadius, arcRadius, area);

				List<Point> polygonPoints = new List<Point>();
				polygonPoints.AddRange(innerArcPoints);
				polygonPoints.AddRange(endEdgePoints);
				polygonPoints.AddRange(outerArcPoints);
				polygonPoints.AddRange(startEdgePoints);
				Polygon polygon = new Polygon(polygonPoints.ToArray());
				regionsManager.UpdateRegion(i, polygon);

				startAngle += buttonCurrentSizeWeights[i] * angle;
			}

			_letterColors_enumerator.Dispose();
		}

		/// <summary>
		/// Returns numberOfPoints + 1 points on a circle around the area's centre, from startAngle
		/// to endAngle inclusive. Here 0 degrees is straight up and angles run clockwise, which is
		/// why callers add 90 to GDI angles. For 0 to 360 in 50 steps the points are 7.2 degrees
		/// apart, and the first and last points coincide.
		/// </summary>
		private List<Point> generatePointsOnArc(double startAngle, double endAngle, int numberOfPoints, int arcRadius, Rectangle area)
		{
			List<Point> points = new List<Point>();
			double arleStep = (endAngle - startAngle) / numberOfPoints;
			int arcCenterX = area.Size.Width / 2;
			int arcCenterY = area.Size.Height / 2;

			for (int i = 0; i < numberOfPoints + 1; i++)
			{
				double angleRad = (startAngle + i * arleStep) * Math.PI / 180;
				float x = (float)(arcRadius * Math.Sin(angleRad));
				float y = (float)(arcRadius * Math.Cos(angleRad));
				points.Add(new Point(arcCenterX + (int)x, arcCenterY - (int)y));
			}

			return points;
		}

		/// <summary>
		/// Returns numberOfPoints points along one radius, excluding startRadius. The step is an
		/// integer, so from 160 to 400 in 10 points it is 24, giving 184 up to 400. When the
		/// distance is not divisible, the last point falls short of endradius.
		/// </summary>
		private List<Point> generatePointsOnRadius(double angle, int numberOfPoints, int startRadius, int endradius, Rectangle area)
		{
			List<Point> points = new List<Point>();
			int arcCenterX = area.Size.Width / 2;
			int arcCenterY = area.Size.Height / 2;
			int stepRadius = (endradius - startRadius) / numberOfPoints;
			int radius = startRadius;

			for (int i = 0; i < numberOfPoints; i++)
			{
				radius = radius + stepRadius;
				double angleRad = angle * Math.PI / 180;
				float x = (float)(radius * Math.Sin(angleRad));
				float y = (float)(radius * Math.Cos(angleRad));
				points.Add(new Point(arcCenterX + (int)x, arcCenterY - (int)y));
			}

			return points;
		}

		/// <summary>
		/// Each line must split on a tab into exactly two fields: the letter is the first character
		/// of the first field, and the second is a hex colour that gets a '#' prefix and full
		/// opacity. A duplicate letter makes Dictionary.Add throw, and a file with no lines leaves
		/// the dictionary empty.
		/// </summary>
		private void loadLetterColors()
		{
			char[] suprevovels = new char[] { 'a', 'ą', 'e', 'ę', 'i', 'o', 'ó', 'u' };
			_letterColors = new Dictionary<char, Color>();

			IEnumerable<string> lines = File.ReadLines(AdditionalSettings.ColorsFileName);
			if (lines == null || !lines.Any())
				return;

			foreach (string line in lines)
			{
				string[] chars = line.Split('\t');
				if (chars.Count() == 2)
				{
					// With supervowels, the listed vowels are left out of the ring. Otherwise only
					// the '◊' entry is left out.
					if (this.Settings.UseSupervowel)
					{
						if (!suprevovels.Contains(chars[0][0]))
						{
							_letterColors.Add(chars[0][0], Color.FromArgb(255, ColorTranslator.FromHtml("#" + chars[1])));
						}
					}
					else
					{
						if (chars[0][0] != '◊') 
						{
							_letterColors.Add(chars[0][0], Color.FromArgb(255, ColorTranslator.FromHtml("#" + chars[1])));
						}
							
					}
				}
					
			}

		}

		/// <summary>
		/// Runs on the thread pool, one request at a time, and starts the thread it is given. If an
		/// animation is running, it keeps raising the interrupt flag until that thread clears
		/// isAnimating in its finally block, and only then starts the new thread, marked as
		/// animating already. The flag is lowered afterwards so the new animation is not stopped.
		/// </summary>
		private void manageAnimation(object arg)
		{
			Monitor.Enter(animationThreads);
			try
			{
				if (isAnimating)
				{
					while (isAnimating)
					{
						shouldInteruptAnimation = true;
					}
				}
				isAnimating = true;
				((Thread)arg).Start();
			}
			catch (Exception)
			{
			}
			finally
			{
				shouldInteruptAnimation = false;
				Monitor.Exit(animationThreads);
			}
		}

		/// <summary>
		/// Builds an animation thread that moves the ring towards zooming regionId to
		/// mainTargetWeight, and hands it to manageAnimation on the thread pool. A value of 1 means
		/// returning to the resting layout. isButtonSelecting marks a letter dwell, which animates
		/// more slowly and types the letter when it finishes.
		/// </summary>
		private void startAnimateAsync(int regionId, float mainTargetWeight, bool isButtonSelecting = false)
		{
			animationThread = new Thread(
										() =>
										{
											try
								{
								    isAnimating = true;
											bool interupted = false;
									// A SpeedZoomSection of 50 gives 50 steps for a selection and
									// 10 for a return, never fewer than 1. Each step also sleeps
									// 10 ms.
									int steps = isButtonSelecting ? (int)AdditionalSettings.SpeedZoomSection : (int)((int)AdditionalSettings.SpeedZoomSection * 0.2f);
									steps = steps < 1 ? 1 : steps;
											float totalStep = (mainTargetWeight - 1) / steps;

									// A return to weight 1 with suggestions on restores the layout
									// with suggested letters enlarged, rather than equal sectors.
									if (Settings.SuggestionsEnabled && mainTargetWeight <= 1.0f)
									{
										calculateTargetWeightWithLetterSuggestion(regionId, mainTargetWeight, steps);
							}
							else
							{
								calculateTargetWeight(regionId, mainTargetWeight, steps);
							}

					bool shouldSpeedUp = false;
											for (int i = 0; i < steps; i++)
											{
												float totalWeightChange = 1 + (i + 1) * totalStep;

												// Weights first, then the rotation based on them,
												// then the redraw, so each frame keeps the zoomed
												// sector in place.
												calculateCurrentWeight(regionId, totalWeightChange, steps);
												calculatInitialAngle(regionId);
												onRedrawRequired();
												
							// After a quarter of the steps of a selection, the remaining change is
							// finished in steps / 8 new steps. For 80 steps, the speed-up triggers
							// at step 21, the baseline is reset to the current weights, and the
							// loop restarts at 0 with 10 steps.
							if (AdditionalSettings.EnableSelectingSpeedUp && i > steps / 4 && isButtonSelecting && !shouldSpeedUp)
							{
											for (int j = 0; j < buttonCurrentSizeWeights.Count(); j++)
											{
												buttonInitialSizeWeights[j] = buttonCurrentSizeWeights[j];
											}

											int div = steps / 8;
											steps = div;
											totalStep = (mainTargetWeight - 1) / div;
											shouldSpeedUp = true;
											i = -1;
							}

													// The interrupt flag is checked after each frame.
													// manageAnimation raises it when a newer animation
													// is waiting.
													Thread.Sleep(10);
													if (shouldInteruptAnimation)
													{
														interupted = true;
														break;
							}
					}
					// Stores the reached weights as the baseline for the next animation, including
					// after an interruption, so that one starts from what is on screen.
					for (int j = 0; j < buttonInitialSizeWeights.Count(); j++)
					{
						buttonInitialSizeWeights[j] = buttonCurrentSizeWeights[j];
					}
					
					// Types the letter only when the zoom ran to the end. With the accepting ring
					// enabled, typing happens when the gaze enters that ring instead.
					if (!interupted && !AdditionalSettings.EnableAdditionalAcceptingArea)
					{
						//Add char action
			
						if(isButtonSelecting)
						{
							string letter = buttons[regionId].Letter;
							letter = capsLockButton.IsPressedOn ? letter.ToUpper() : letter.ToLower();
							addChar(letter[0]);
						}
						
					}
								}

								catch (Exception)
								{

								}
								finally
								{
									// Clearing the flag here releases manageAnimation's wait, even
									// if the animation threw.
									isAnimating = false;
								}
										});
			
			// Queuing instead of starting directly keeps the UI callback from blocking while a
			// running animation is stopped.
			ThreadPool.QueueUserWorkItem(manageAnimation, animationThread);
		}


		/// <summary>
		/// Lists numberOfNeigbours ids before regionId and then the same number after it. For 10
		/// regions and 3 neighbours, region 0 gives 9, 8, 7, 1, 2, 3, and region 8 gives 7, 6, 5,
		/// 9, 0, 1.
		/// </summary>
		private List<int> getNeighboursRegionIds(int regionId, int numberOfNeigbours, int numberOfRegions)
		{
			List<int> neighboursIds = new List<int>();
			int previousId = regionId;
			for (int i = 0; i < numberOfNeigbours; i++)
			{
				int index = previousId - 1;
				if (index < 0)
				{
					neighboursIds.Add(numberOfRegions - 1 - i);
				}
				else
				{
					neighboursIds.Add(index);
				}

				previousId = index;
			}
			int numberOfOverflows = 0;
			previousId = regionId;
			for (int i = 0; i < numberOfNeigbours; i++)
			{
				int index = previousId + 1;
				if (index < numberOfRegions)
				{
					neighboursIds.Add(index);
				}
				else
				{
					neighboursIds.Add(numberOfOverflows);
					numberOfOverflows += 1;
				}

				previousId = index;
			}

			return neighboursIds;

		}

		#region Event handlers
		/// <summary>
		/// Dwell on a letter sector. It zooms the sector to ZoomPercentArea times the letter count,
		/// so 0.25 with 32 letters gives weight 8, which is 90 degrees. The sector is remembered so
		/// the centre, the outside area or the accepting ring can act on it later.
		/// </summary>
		private void regionActivate(int regionId, RegionStateChangedEventArgs e)
		{
			this.isBackspaceFocused = false;

			float mainTargetWeight = AdditionalSettings.ZoomPercentArea * buttons.Count;
			startAnimateAsync(regionId, mainTargetWeight, true);
            selectedButtonId = regionId;
		}

		private void regionReaction(int regionId, RegionStateChangedEventArgs e)
		{
			CircleKeyboardButton button = buttons.Where(b => b.RegionId.Equals(regionId)).FirstOrDefault();
				}

		private void regionReturnToNormal(int regionId, RegionStateChangedEventArgs e)
		{
				}

		/// <summary>
		/// Entering the backspace makes the centre show the last word and shrinks any zoomed sector
		/// back.
		/// </summary>
		private void regionBackspaceActivate(int regionId, RegionStateChangedEventArgs e)
		{
			isBackspaceFocused = true;
			if(selectedButtonId != null)
			{
				startAnimateAsync(selectedButtonId.Value, 1f);
				selectedButtonId = null;
			}

		}

		/// <summary>
		/// Removes the last typed character, if any. With suggestions on, it re-runs the resting
		/// layout so the suggested-letter weights are applied again. That animation redraws, so no
		/// separate redraw is needed.
		/// </summary>
		private void regionBackspaceReaction(int regionId, RegionStateChangedEventArgs e)
		{
			if (this.Text.Length > 0)
				this.Text = this.Text.Substring(0, Text.Length - 1);

			if(Settings.SuggestionsEnabled)
			{
				startAnimateAsync(0, 1f);
			}
			else
			{
				onRedrawRequired();
			}
		}

		private void regionSpaceReaction(int regionId, RegionStateChangedEventArgs e)
		{
			addChar(' ');
			onRedrawRequired();
		}

		private void regionBackspaceReturnToNormal(int regionId, RegionStateChangedEventArgs e)
		{
			isBackspaceFocused = false;
		}
		

		/// <summary>
		/// Dwell on the area outside the ring, or on the centre in the outside-backspace mode. It
		/// cancels the zoom by animating the selected sector back to weight 1.
		/// </summary>
		private void regionOuterActivate(int regionId, RegionStateChangedEventArgs e)
		{
			isBackspaceFocused = false;
			if (selectedButtonId != null)
			{
				startAnimateAsync(selectedButtonId.Value, 1f);
				selectedButtonId = null;
			}
		}


		/// <summary>
		/// Clears every mark, then marks at most NumberOfSuggestedLetters sectors. After that it
		/// gives each corner button its word, or null when there are not enough words.
		/// </summary>
		private void suggestionsChanged(object sender, EventArgs e)
		{
			foreach(CircleKeyboardButton button in buttons)
			{
				button.IsSuggested = false;
			}
			for (int i = 0; i < Settings.NumberOfSuggestedLetters; i++)
			{
				if (SuggestedLetters.Count() > i)
				{
					// Matches by the first character of the stored letter, so the comparison
					// depends on the case in which the letters were stored.
					var suggestedButton = buttons.Where(b => b.Letter[0].Equals(SuggestedLetters[i])).FirstOrDefault();
					if (suggestedButton != null)
					{
						suggestedButton.IsSuggested = true;
					}
				}
			}

			for(int i = 0; i < cornerButtons.Count; i++)
			{
				// With the outside backspace, 2 and 3 are backspace and space, so the blank button
				// after them shows the third word.
				int wordIndex = this.AdditionalSettings.BackspaceOutsideOfCircle && i > 3 ? i - 2 : i;
				if(this.SuggestedWords != null && SuggestedWords.Count() > wordIndex)
				{
					cornerButtons[i].Word = SuggestedWords[wordIndex];
				}
				else
				{
					cornerButtons[i].Word = null;
				}
			}
		}

		private void regionSuggestionButtonReaction(int regionId, RegionStateChangedEventArgs e)
		{
			var cornerButton = cornerButtons.Where(b => b.RegionId == regionId).FirstOrDefault();
			useWordSuggestion(cornerButton.Word);
		}

		/// <summary>
		/// Highlights the button. With suggestions on, it also re-runs the resting layout, which
		/// redraws as it goes.
		/// </summary>
		private void regionSuggestionButtonActivate(int regionId, RegionStateChangedEventArgs e)
		{
			var cornerButton = cornerButtons.Where(b => b.RegionId == regionId).FirstOrDefault();
			cornerButton.IsSelecting = true;
			
			if (Settings.SuggestionsEnabled)
			{
				startAnimateAsync(0, 1f);
			}
			else
			{
				this.onRedrawRequired();
			}
		}

		private void regionSuggestionButtonReturnToNormal(int regionId, RegionStateChangedEventArgs e)
		{
			var cornerButton = cornerButtons.Where(b => b.RegionId == regionId).FirstOrDefault();
			cornerButton.IsSelecting = false;
			this.onRedrawRequired();
		}


		/// <summary>
		/// Keeps the button's own flag and the shared state's caps lock flipped together. The
		/// sector labels follow IsPressedOn on the next draw.
		/// </summary>
		private void regionCapsLockButtonRecation(int regionId, RegionStateChangedEventArgs e)
		{
			capsLockButton.IsPressedOn = !capsLockButton.IsPressedOn;
            state.CapsLock = !state.CapsLock;

			this.onRedrawRequired();
		}

		/// <summary>
		/// Types the zoomed sector's letter when the gaze enters the accepting ring. It takes the
		/// letter as stored, without applying caps lock.
		/// </summary>
		private void regionAcceptingButtonActivate(int regionId, RegionStateChangedEventArgs e)
		{
			if(selectedButtonId != null && AdditionalSettings.EnableAdditionalAcceptingArea)
			{
				string letter = buttons[selectedButtonId.Value].Letter;
				addChar(letter[0]);
			}
			
		}
		#endregion
		
		public override void MouseClicked(System.Drawing.Point location)
		{
		}
		
	}

}
