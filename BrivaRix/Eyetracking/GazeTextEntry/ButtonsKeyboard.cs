/*
 * Lays keyboard buttons out in rows across a rectangle and paints them with GDI+, tinting keys and
 * the suggestion row from the current suggestions. DrawKeyboard drives it. When the area differs
 * from the last one, it insets the area and defineShapes splits it into equal-height rows, with
 * one extra row for suggestions when enabled. defineRowShapes then splits each row into
 * ButtonRegions by relative width, and the subclass's defineRegions turns those into input
 * targets. While the keyboard is visible, drawKeyboard paints the text and each region through
 * drawButton, and the SuggestionsChanged handler copies suggested words into the suggestion
 * buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using BrivaRix.Eyetracking;
using BrivaRix.Geometry;
using System.Windows.Forms;

using System.Timers;

using Point = System.Drawing.Point; // this conflicts with BrivaRix.Geometry.Point
using Rectangle = System.Drawing.Rectangle; // this conflicts with BrivaRix.Geometry.Rectangle
using static QuariLix.Collections.Vocabulary;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Defines layout of buttons on standard visual keyboard e.g. Qwerty, Dvorak 
    /// </summary>
    public class ButtonsKeyboardSettings
    {
        /// <summary>
        /// Defines keyboards layout
        /// </summary>
        public ButtonsLayout ButtonsLayout { get; set; }

        /// <summary>
        /// Draw progress bars on buttons depending on dwell-time
        /// </summary>
        public bool ShowButtonProgressBars;

        /// <summary>
        /// Relative distance of the buttons.
        /// </summary>
        public double RelativeSpacing = 0.1;
        /// <summary>
        /// Number of suggestions that are shown on keyboard
        /// </summary>
        public int NumberOfSuggestions = 6;


        /// <summary>
        /// Above draws the suggestion row at the top of the keyboard rectangle and moves every
        /// layout row down one slot; Below puts it in the last slot.
        /// </summary>
        public enum SuggestionsPanelPosition
        {
            Above,
            Below
        }

        public SuggestionsPanelPosition SuggestionsPosition { get; set; }

        /// <summary>
        /// When true, regions get ellipse shapes for hit testing and are drawn as ellipses with
        /// height-dependent fonts.
        /// </summary>
        public bool RoundButtons;

        public ButtonsKeyboardSettings()
        {
            this.ButtonsLayout = ButtonsLayout.GetButtonsLayout(ButtonsLayoutType.Qwerty);
        }

        public ButtonsKeyboardSettings(ButtonsLayoutType buttonsLayoutType)
        {
            this.ButtonsLayout = ButtonsLayout.GetButtonsLayout(buttonsLayoutType);
        }

        /// <summary>
        /// Builds a new Qwerty settings object on every read, so changing one result does not
        /// change another.
        /// </summary>
        public static ButtonsKeyboardSettings Default
        {
            get
            {
                return new ButtonsKeyboardSettings();
            }
        }
    }

    /// <summary>
    /// Base abstract class for keyboards with keys arranged inside buttons.
    /// </summary>
    public abstract class BaseButtonsKeyboard : BaseGazeKeyboardWithSuggestions
    {
        /// <summary>
        /// Button region is button with assigned rectangular area.
        /// </summary>
        protected class ButtonRegion
        {
            /// <summary>
            /// Button that keep information about the action that must be taken upon selection ~ e.g. button contains "backspace" must delete one character in textbox
            /// </summary>
            public Button Button { get; private set; }

            /// <summary>
            /// Rectangle that specify button area.
            /// </summary>
            public Rectangle Rectangle { get; private set; }

            /// <summary>
            /// Shape that specify button area.
            /// </summary>
            public IShape Shape { get; private set; }

            /// <summary>
            /// Fixed at construction; UpdateRegion uses it to choose which shape to build from the
            /// rectangle.
            /// </summary>
            private ButtonShape buttonShape;
            /// <summary>
            /// Description of the button.
            /// </summary>
            public string Description { get { return this.Button.Description; } }

            private void createRectangleShape()
            {
                this.Shape = new BrivaRix.Geometry.Rectangle(this.Rectangle.Left, this.Rectangle.Top, this.Rectangle.Width, this.Rectangle.Height);
            }

            private void createEllipseShape()
            {
                this.Shape = new BrivaRix.Geometry.Ellipse(this.Rectangle.Left, this.Rectangle.Top, this.Rectangle.Width, this.Rectangle.Height);
            }

            public ButtonRegion(Button button, Rectangle rectangle, ButtonShape buttonShape)
            {
                this.Button = button;
                this.buttonShape = buttonShape;
                // Routing through UpdateRegion means Shape is set from the start for both enum
                // values.
                this.UpdateRegion(rectangle);
            }

            /// <summary>
            /// Update button area.
            /// </summary>
            /// <param name="rectangle"></param>
            public void UpdateRegion(Rectangle rectangle)
            {
                this.Rectangle = rectangle;
                // Shape is rebuilt on every rectangle change because hit testing goes through
                // Shape, not Rectangle.
                switch (this.buttonShape)
                {
                    case ButtonShape.Rectangle:
                        this.createRectangleShape();
                        break;
                    case ButtonShape.Ellipse:
                        this.createEllipseShape();
                        break;
                }
            }
        }

        /// <summary>
        /// Shape of rendered buttons.
        /// </summary>
        protected enum ButtonShape
        {
            Rectangle,
            Ellipse
        };

        /// <summary>
        /// Rectangles associated with buttons.
        /// </summary>
        protected List<ButtonRegion> buttonRegions;

        /// <summary>
        /// Buttons for words suggestions.
        /// </summary>
        private SuggestionButton[] suggestionButtons = null;

        /// <summary>
        /// Buttons for letters.
        /// </summary>
        private Dictionary<char, KeyButton> keyButtons;

        /// <summary>
        /// If there is need to suggest alt key.
        /// </summary>
        private bool altSpecialButtonSuggested = false;

        public BaseButtonsKeyboard(GazeKeyboardSettings settings, ButtonsKeyboardSettings additionalSettings, SearchMethod searchMethod, LevenshteinSearchingSettings levenshteinSearchingSettings)
            : base(settings, searchMethod, levenshteinSearchingSettings)
        {
            // Assign default values
            this.TextProviderName = "Base Buttons Keyboard";
            this.AdditionalSettings = additionalSettings;
            this.buttonRegions = new List<ButtonRegion>();

            this.SuggestionsChanged += new EventHandler(this.BaseButtonsKeyboard_SuggestionsChanged);

            // Set default colors for buttons 
            foreach (Button[] buttonRow in this.AdditionalSettings.ButtonsLayout.Buttons)
                foreach (Button button in buttonRow)
                {
                    // Every layout button starts with the default colors and the reaction color
                    // for its progress bar; when HighlightVowels is on, letters that IsVowel
                    // accepts get the vowel colors instead.
                    button.BackColor = settings.DefaultRegionBackgroundColor;
                    button.ForeColor = settings.DefaultLetterColor;
                    if (button is KeyButton)
                    {
                        KeyButton keyButton = button as KeyButton;
                        if (settings.HighlightVowels)
                            if (IsVowel(keyButton.Letter))
                            {
                                keyButton.ForeColor = settings.VowelLetterColor;
                                keyButton.BackColor = settings.VowelRegionBackgroundColor;
                            }
                    }

                    button.ProgressBarColor = settings.ReactionLetterColor;
                }

            // Counts only the layout buttons; defineShapes adds the suggestion buttons each time
            // it builds them. Rows of 10, 9 and 7 buttons give 26.
            this.numberOfButtons = 0;
            for (int i = 0; i < this.AdditionalSettings.ButtonsLayout.Buttons.Length; i++)
                this.numberOfButtons += this.AdditionalSettings.ButtonsLayout.Buttons[i].Length;
        }

        /// <summary>
        /// Blends channel by channel with the weight on c1 and truncates, dropping alpha: R values
        /// 200 and 100 at weight 0.25 give 0.25*200 + 0.75*100 = 125.
        /// </summary>
        private Color colorLerp(Color c1, Color c2, double weight = 0.5)
        {
            double r = weight * c1.R + (1 - weight) * c2.R;
            double g = weight * c1.G + (1 - weight) * c2.G;
            double b = weight * c1.B + (1 - weight) * c2.B;
            return Color.FromArgb((int)r, (int)g, (int)b);
        }

        /// <summary>
        /// When suggestions list changes, buttons that contain words and optionally letters must change (white or highlighted)
        /// </summary>
        private void BaseButtonsKeyboard_SuggestionsChanged(object sender, EventArgs e)
        {
            // Suggestion buttons exist only after defineShapes has run with suggestions enabled.
            if (this.suggestionButtons == null)
                return;

            // Every slot is emptied first, so when fewer words arrive the leftover slots show
            // nothing instead of stale words.
            for (int i = 0; i < this.suggestionButtons.Length; i++)
            {
                this.suggestionButtons[i].Word = "";
                this.suggestionButtons[i].ProgressBarColor = this.Settings.ReactionLetterColor;
            }

            // Fills at most min(NumberOfSuggestions, SuggestedWords.Length) slots: 6 slots and 4
            // words leave slots 4 and 5 empty. Nothing is filled while suggestions are disabled or
            // the list is null.
            if (this.suggestionButtons != null)
                if (this.Settings.SuggestionsEnabled)
                    if (this.SuggestedWords != null)
                        for (int i = 0; i < Math.Min(this.AdditionalSettings.NumberOfSuggestions, this.SuggestedWords.Length); i++)
                        {
                            this.suggestionButtons[i].Word = this.SuggestedWords[i];
                        }
        }

        public override bool FullScreenOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Starts as Empty so the first DrawKeyboard call with a real area lays out the buttons;
        /// drawButton also skips regions lying fully outside it.
        /// </summary>
        protected Rectangle area = Rectangle.Empty; // this is area of the keyboard to be drawn.

        /// <summary>
        /// Buttons with special functions.
        /// </summary>
        protected SpecialButtons specialButtons = new SpecialButtons();

        /// <summary>
        /// Additional settings of the keyboard.
        /// </summary>
        public ButtonsKeyboardSettings AdditionalSettings { get; private set; }

        /// <summary>
        /// Number of buttons
        /// </summary>
        protected int numberOfButtons { get; private set; }

        /// <summary>
        /// Based on buttons relative width and relative spacing it calculates rectangle of each button and adds it to buttonRegions List.
        /// </summary>
        protected void defineRowShapes(Rectangle r, Button[] buttons)
        {
            // Widths are in units of a width-1 button, and each gap is RelativeSpacing units.
            // Three width-1 buttons with spacing 0.1 in a 620-pixel row give 3 + 2*0.1 = 3.2
            // units, so one unit is 193.75 pixels.
            double margin = this.AdditionalSettings.RelativeSpacing;
            double relativeWidth = buttons.Sum(keyButton => keyButton.RelativeWidth) + (buttons.Length - 1) * margin; // sum relative width of all the buttons and spaces between them
            double unitSize = r.Width / relativeWidth; // this number gives me size of the button that have relative size equal to one

            var units = 0.0; // number of units (button with relative width equal to one and space equal to margin) placed relative to left edge of region.
            for (int i = 0; i < buttons.Length; i++)
            {
                var button = buttons[i];
                // Records the Shift, Caps Lock and Alt buttons as a side effect, so drawButton can
                // find the Alt button; a later button of the same type replaces the earlier one.
                if (button is SpecialButton)
                {
                    var specialButton = button as SpecialButton;
                    switch (specialButton.ActionType)
                    {
                        case SpecialButton.Type.Shift:
                            this.specialButtons.ShiftButton = specialButton;
                            break;
                        case SpecialButton.Type.CapsLock:
                            this.specialButtons.CapsLockButton = specialButton;
                            break;
                        case SpecialButton.Type.Alt:
                            this.specialButtons.AltButton = specialButton;
                            break;
                    }
                }
                // The left edge is the widths placed so far plus one gap per earlier button. In
                // the example above, button 1 starts 193.75 + 19.375, truncated to 213 pixels,
                // from the row's left and is 193 pixels wide.
                Rectangle region = new Rectangle((int)(r.Left + units * unitSize + i * margin * unitSize), r.Top, (int)(button.RelativeWidth * unitSize), r.Height);

                // Each region gets the shape matching RoundButtons, the same choice drawKeyboard
                // uses for painting.
                this.buttonRegions.Add(new ButtonRegion(button, region, this.AdditionalSettings.RoundButtons ? BaseButtonsKeyboard.ButtonShape.Ellipse : BaseButtonsKeyboard.ButtonShape.Rectangle));

                units += button.RelativeWidth;
            }
        }

        /// <summary>
        /// Arrange all the buttons across the given rectangle 
        /// </summary>
        /// <param name="r">Rectangle area</param>
        protected virtual void defineShapes(Rectangle r, Button[][] buttons, bool dontClear = false)
        {
            double margin = this.AdditionalSettings.RelativeSpacing;

            // Rows share the height the way buttons share a row's width. Four layout rows plus the
            // suggestion row with spacing 0.1 give 5 + 4*0.1 = 5.4 units; a 540-pixel rectangle
            // makes each row 100 pixels, starting every 110.
            int rows = buttons.Length + (this.Settings.SuggestionsEnabled ? 1 : 0);
            double relativeHeight = rows + ((rows - 1) * margin);
            double unitHeight = r.Height / relativeHeight;

            // With dontClear the new regions are appended to those already in the list.
            if (!dontClear)
                this.buttonRegions.Clear();

            for (int i = 0; i < buttons.Length; i++)
            {
                int row = i;
                // With the suggestion row above, layout row i occupies slot i+1 and slot 0 is left
                // for suggestions.
                if (this.Settings.SuggestionsEnabled && this.AdditionalSettings.SuggestionsPosition == ButtonsKeyboardSettings.SuggestionsPanelPosition.Above)
                    row++;
                Rectangle rowRectangle = new Rectangle(r.Left, r.Top + (int)(row * (1 + margin) * unitHeight), r.Width, (int)unitHeight);

                this.defineRowShapes(rowRectangle, buttons[i]);
            }

            // The letter map is built only once, on the first layout with suggestions enabled;
            // Dictionary.Add throws if two KeyButtons share a Letter.
            if (this.Settings.SuggestionsEnabled)
                if (this.keyButtons == null)
                {
                    this.keyButtons = new Dictionary<char, KeyButton>();
                    foreach (var buttonRow in buttons)
                        foreach (var button in buttonRow)
                            if (button is KeyButton)
                            {
                                KeyButton keyButton = button as KeyButton;
                                this.keyButtons.Add(keyButton.Letter, keyButton);
                            }
                }

            if (this.Settings.SuggestionsEnabled == true)
            {
                // Takes the previous suggestion buttons out of the count before the new ones are
                // added below, so repeated layouts do not inflate numberOfButtons.
                if (this.suggestionButtons != null)
                    this.numberOfButtons -= this.suggestionButtons.Length;

                // A fresh set of empty buttons is built on each layout; they get words on the next
                // SuggestionsChanged event.
                this.suggestionButtons = new SuggestionButton[this.AdditionalSettings.NumberOfSuggestions];

                for (int i = 0; i < this.suggestionButtons.Length; i++)
                {
                    this.suggestionButtons[i] = new SuggestionButton("");
                    this.suggestionButtons[i].BackColor = this.Settings.SuggestionRegionBackgroundColor;
                    this.suggestionButtons[i].ForeColor = this.Settings.SuggestionTextColor;
                    this.suggestionButtons[i].ProgressBarColor = this.Settings.ReactionLetterColor;
                }

                var suggestionsTop = r.Top;

                if (this.Settings.SuggestionsEnabled)
                {
                    // Below places the row in the last slot: in the 540-pixel example it starts at
                    // 440, the same top as slot 4 (4 * 110).
                    if (this.AdditionalSettings.SuggestionsPosition == ButtonsKeyboardSettings.SuggestionsPanelPosition.Below)
                        suggestionsTop = r.Bottom - (int)unitHeight;
                }

                Rectangle suggestionsRegion = new Rectangle(r.Left, suggestionsTop, r.Width, (int)unitHeight);
                // Suggestion buttons keep the default relative width 1, so they split the row
                // evenly.
                this.defineRowShapes(suggestionsRegion, this.suggestionButtons);

                this.numberOfButtons += this.suggestionButtons.Length;
            }
        }

        // may be overridden in order to change the way a button is drawn
        protected virtual void drawButton(Graphics g, ButtonRegion buttonRegion, bool pressed, ButtonShape shape = ButtonShape.Rectangle)
        {
            Button button = buttonRegion.Button;
            Rectangle region = buttonRegion.Rectangle;

            // Regions lying completely outside the keyboard area are not painted.
            if (region.Right < area.Left || region.Left > area.Right || region.Bottom < area.Top || region.Top > area.Bottom)
                return;

            // While the state is inactive, every button is painted in the background and inactive
            // letter colors instead of its own.
            SolidBrush brush = new SolidBrush((state.Inactive ? Settings.BackgroundColor : button.BackColor));
            Pen pen = new Pen((state.Inactive ? Settings.InactiveLetterColor : button.ForeColor), 2);

            switch (shape)
            {
                case ButtonShape.Rectangle:
                    g.FillRectangle(brush, region);
                    g.DrawRectangle(pen, region);
                    break;
                case ButtonShape.Ellipse:
                    g.FillEllipse(brush, region);
                    g.DrawEllipse(pen, region);
                    break;
            }

            if (pressed)
            {
                // A pressed toggle gets a second outline inset by twice the pen width, which is 4
                // pixels with the 2-pixel pen.
                float margin = 2 * pen.Width;

                switch (shape)
                {
                    case ButtonShape.Rectangle:
                        g.DrawRectangle(pen, region.Left + margin, region.Top + margin, region.Width - 2 * margin, region.Height - 2 * margin);
                        break;
                    case ButtonShape.Ellipse:
                        g.DrawEllipse(pen, region.Left + margin, region.Top + margin, region.Width - 2 * margin, region.Height - 2 * margin);
                        break;
                }
            }

            // The brush is reused for text: it uses the button's fore color unless a suggested
            // letter or the Alt hint changes it.
            brush.Color = state.Inactive ? Settings.InactiveLetterColor : button.ForeColor;
            if (this.Settings.SuggestionsEnabled)
                if (this.SuggestedLetters != null)
                    if (button is KeyButton)
                    {
                        var keyButton = button as KeyButton;
                        var upperLetter = char.ToUpper(keyButton.Letter);
                        char? upperAltLetter = (keyButton.AltLetter.HasValue ? new char?(char.ToUpper(keyButton.AltLetter.Value)) : null);
                        // Only the first NumberOfSuggestedLetters suggested letters count,
                        // compared case-insensitively against both the letter and the alternate
                        // letter.
                        for (int i = 0; i < Math.Min(this.SuggestedLetters.Length, Settings.NumberOfSuggestedLetters); i++)
                        {
                            var letterMatches = upperLetter == char.ToUpper(this.SuggestedLetters[i]);
                            var altLetterMatches = upperAltLetter == char.ToUpper(this.SuggestedLetters[i]);
                            if (letterMatches || altLetterMatches)
                                brush.Color = this.Settings.ReactionLetterColor;
                            // A match on the alternate letter sets the flag that highlights the
                            // Alt button later in the same pass.
                            if (altLetterMatches)
                                this.altSpecialButtonSuggested = true;
                        }
                    }
            // The flag is reset at the start of each drawKeyboard pass, so the Alt button is
            // highlighted only if a key drawn before it in buttonRegions set it.
            if (button == this.specialButtons.AltButton && this.altSpecialButtonSuggested)
                brush.Color = this.Settings.ReactionLetterColor;

            // Labels are 30 points, or 20 for suggestions. Ellipses instead use a third of the
            // height (integer division), divided by 1.5 for labels longer than one character:
            // height 90 gives 30, or 20 for a word.
            float fontSize = 30;
            if (buttonRegion.Button is SuggestionButton)
                fontSize = 20;
            if (shape == BaseButtonsKeyboard.ButtonShape.Ellipse)
            {
                fontSize = region.Height / 3;
                if (!string.IsNullOrEmpty(button.Description))
                    if (button.Description.Length > 1) // for words shorten the description to fit in ellipse
                        fontSize /= 1.5f;
            }

            // An ellipse under 3 pixels high gives size 0, which the Font constructor rejects, so
            // no labels are drawn in that case.
            if (fontSize > 0)
            {
                Font font = new Font(this.Settings.BaseFont.FontFamily, fontSize);
                string label = button.Description;
                // Key labels follow Shift or Caps Lock; other labels keep their case.
                if (button is KeyButton)
                    label = state.Shift || state.CapsLock ? label.ToUpper() : label.ToLower();
                SizeF labelSize = g.MeasureString(label, font);
                g.DrawString(label, font, brush, region.Left + region.Width / 2 - (labelSize.Width / 2), region.Top + region.Height / 2 - (labelSize.Height/2));

                // The alternate label sits in the upper-right corner at 15 points, inset by a
                // tenth of the height (integer division), doubled for ellipses: height 90 gives 9
                // pixels, or 18.
                float offset = region.Height/10;
                if (shape == BaseButtonsKeyboard.ButtonShape.Ellipse)
                    offset *= 2;
                fontSize = 15;
                font.Dispose();
                font = new Font(this.Settings.BaseFont.FontFamily, fontSize);
                label = button.AltDescription;
                if (button is KeyButton)
                    if (!string.IsNullOrWhiteSpace(label))
                        label = state.Shift || state.CapsLock ? label.ToUpper() : label.ToLower();
                labelSize = g.MeasureString(label, font);
                g.DrawString(label, font, brush, region.Right - labelSize.Width - offset, region.Top + offset);
                font.Dispose();
            }

            // The rectangle bar is a line along the inset top edge whose length is the value times
            // the inner width: width 100 and value 0.5 give 0.5 * 92 = 46 pixels.
            if (button.ProgressBarValue > 0)
            {
                var margin = 2 * pen.Width;
                pen.Color = button.ProgressBarColor;

                switch (shape)
                {
                    case ButtonShape.Rectangle:

                        g.DrawLine(pen, region.Left + margin, region.Top + margin, region.Left + margin + (float)(button.ProgressBarValue * (region.Width - 2 * margin)), region.Top + margin);
                        break;
                    case ButtonShape.Ellipse:

                        RectangleF arcBounds = new RectangleF(region.Left + margin, region.Top + margin, region.Width - 2 * margin, region.Height - 2 * margin);
                        // The ellipse bar is an arc that starts at 270 degrees, the top, and
                        // sweeps clockwise 360 times the value, truncated: 0.25 draws 90 degrees.
                        // Zero-sized bounds are skipped.
                        if (arcBounds.Width > 0 && arcBounds.Height > 0)
                            g.DrawArc(pen, arcBounds, 270, (int)(360 * button.ProgressBarValue));

                        break;
                }
            }
            // The brush and pen are created on each call and released here.
            brush.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// Only the Shift, Caps Lock and Alt buttons show a pressed state, mirroring the current
        /// state flags; every other button reports false.
        /// </summary>
        protected bool isButtonPressed(Button button)
        {
            bool result = false;
            if (button is SpecialButton)
            {
                var actionType = (button as SpecialButton).ActionType;
                switch (actionType)
                {
                    case SpecialButton.Type.Shift:
                        result = state.Shift;
                        break;
                    case SpecialButton.Type.CapsLock:
                        result = state.CapsLock;
                        break;
                    case SpecialButton.Type.Alt:
                        result = state.Alt;
                        break;
                }
            }
            return result;
        }

        protected virtual void drawKeyboard(Graphics g)
        {
            SolidBrush brush = new SolidBrush(Settings.DefaultLetterColor);
            // The underscore after the text acts as a cursor.
            g.DrawString(Text + "_", new Font(FontFamily.GenericSansSerif, 20), brush, 100, 30);

            // Cleared before the buttons are painted so the Alt hint is recomputed from this
            // frame's suggestions.
            this.altSpecialButtonSuggested = false;
            foreach (var buttonRegion in buttonRegions)
            {
                this.drawButton(g, buttonRegion, isButtonPressed(buttonRegion.Button), this.AdditionalSettings.RoundButtons ? BaseButtonsKeyboard.ButtonShape.Ellipse : BaseButtonsKeyboard.ButtonShape.Rectangle);
            }
        }

        /// <summary>
        /// Compares against the area of the last layout; any change in position or size counts.
        /// </summary>
        protected bool isAreaChanged(Rectangle area)
        {
            return (!this.area.Equals(area));
        }

        public override void DrawKeyboard(Graphics g, Rectangle area)
        {
            // Layout is rebuilt only when the area changes, so ordinary redraws reuse the existing
            // regions.
            if (this.isAreaChanged(area))
            {
                this.area = area;

                // Insets 100 pixels left and right, 150 at the top and 50 at the bottom: a
                // 1000x800 area at the origin gives an 800x600 rectangle at (100, 150).
                int margin = 100;
                Rectangle r = new Rectangle(area.Left + margin, area.Top + (3 * margin) / 2, area.Width - 2 * margin, area.Height - 2 * margin);

                this.defineShapes(r, this.AdditionalSettings.ButtonsLayout.Buttons);
                // Must follow defineShapes, since the subclass builds its input regions from the
                // fresh buttonRegions.
                this.defineRegions();
            }

            // Layout still runs while hidden; only painting is skipped.
            if (this.KeyboardVisible)
                this.drawKeyboard(g);
        }

        /// <summary>
        /// Called after each layout to turn buttonRegions into whatever the subclass uses to detect
        /// selection.
        /// </summary>
        protected abstract void defineRegions();
    }
}
