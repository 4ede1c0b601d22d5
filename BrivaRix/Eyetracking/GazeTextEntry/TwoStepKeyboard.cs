/*
 * Implements a two-step gaze keyboard: the first screen shows buttons that each hold a group of
 * characters, and choosing one builds a second screen with one button per character of that group
 * plus a Go back button. Each step, and the suggestion bar when suggestions are enabled, gets its
 * own GazeDwellTimeControlsManager, whose callbacks look up buttons by region id in the matching
 * dictionary, recolor them and request a redraw. DrawKeyboard rebuilds every region set when the
 * drawing area changes, then draws the typed text, the suggestion bar and only the buttons of
 * currentStep. switchRegionManager keeps only the current step's manager enabled, and MouseClicked
 * hit-tests the same regions to call the reactions directly without dwelling.
 */
using BrivaRix.Eyetracking;
using BrivaRix.Geometry.WindowsForms;
using static QuariLix.Collections.Vocabulary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class TwoStepKeyboard : BaseGazeKeyboardWithSuggestions
    {
        #region fields
        private enum Step { First, Second }
        /// <summary>
        /// Decides which button set DrawKeyboard paints and MouseClicked tests; it starts at First
        /// by default and is changed only by the three reaction handlers.
        /// </summary>
        private Step currentStep;
        /// <summary>
        /// The group chosen in the first step; it stays null until a first-step button reacts, and
        /// defineSecondStepRegions builds nothing while it is null.
        /// </summary>
        private char[] lettersSelectedInFirstStep;

        /// <summary>
        /// One manager per button set, each rebuilt (the old one disposed) whenever its regions are
        /// redefined; the suggestion manager stays null when suggestions are disabled.
        /// </summary>
        private GazeDwellTimeControlsManager firstStepRegionsManager, secondStepRegionsManager, suggestionRegionsManager;
        private GazeSmoothingFilter filter;
        private TwoStepKeyboardSettings additionalSettings;
        private System.Windows.Forms.Control container;
        #endregion

        public TwoStepKeyboard(GazeKeyboardSettings settings,
            TwoStepKeyboardSettings additionalSettings,
            GazeSmoothingFilter filter,
            SearchMethod searchMethod,
            LevenshteinSearchingSettings levensteinSearchingSettings,
            System.Windows.Forms.Control container) : base(settings, searchMethod, levensteinSearchingSettings)
        {
            TextProviderName = "Two-Step Keyboard";

            this.container = container;
            this.filter = filter;
            this.additionalSettings = additionalSettings;

            //the key below controls displaying Shift in active state
            state.CapsLock = additionalSettings.CapitalLetters;

            // Keeps the suggestion buttons' words in step with the base class's SuggestedWords.
            SuggestionsChanged += TwoStepKeyboard_SuggestionsChanged;
        }

        #region suggestions
        /// <summary>
        /// Blanks every suggestion button first, so that a shorter list leaves no stale words
        /// behind, then writes at most NumberOfSuggestions words; with 5 buttons and 3 suggested
        /// words, buttons 0 to 2 get words and 3 and 4 stay empty. Buttons are fetched by passing
        /// the loop index as the region id key.
        /// </summary>
        private void TwoStepKeyboard_SuggestionsChanged(object sender, EventArgs e)
        {
            // Before the first DrawKeyboard call no suggestion regions exist yet, so there is
            // nothing to update.
            if (suggestionButtonRegions == null || suggestionButtonRegions.Count == 0) return;
            for (int i = 0; i < suggestionButtonRegions.Values.Count; i++)
            {
                var button = suggestionButtonRegions[i].Button as SuggestionButton;
                button.Word = "";
                button.ProgressBarColor = Settings.ReactionLetterColor;
            }

            if (suggestionButtonRegions != null && Settings.SuggestionsEnabled && SuggestedWords != null)
                for (int i = 0; i < Math.Min(additionalSettings.NumberOfSuggestions, SuggestedWords.Length); i++)
                    (suggestionButtonRegions[i].Button as SuggestionButton).Word = SuggestedWords[i];
        }
        #endregion
        #region defining regions
        /// <summary>
        /// All three dictionaries are keyed by the id that the owning manager's AddRegion returns,
        /// which is the regionId every callback receives.
        /// </summary>
        private Dictionary<int, FirstStepButtonRegion> firstStepButtonRegions = new Dictionary<int, FirstStepButtonRegion>();
        private Dictionary<int, SecondStepButtonRegion> secondStepButtonRegions = new Dictionary<int, SecondStepButtonRegion>();
        private Dictionary<int, SuggestionButtonRegion> suggestionButtonRegions = new Dictionary<int, SuggestionButtonRegion>();

        /// <summary>
        /// Puts every region back to its normal state, then enables the manager of currentStep and
        /// disables the other, so gaze on hidden buttons cannot trigger them.
        /// </summary>
        private void switchRegionManager()
        {
            firstStepRegionsManager.AllRegionsToNormalState();
            // Before a group is first chosen there is no second step, and the first is enabled.
            if (secondStepRegionsManager == null) return;
            secondStepRegionsManager.AllRegionsToNormalState();

            switch (currentStep)
            {
                case Step.First: { firstStepRegionsManager.Enabled = true; secondStepRegionsManager.Enabled = false; break; }
                case Step.Second: { firstStepRegionsManager.Enabled = false; secondStepRegionsManager.Enabled = true; break; }
            }
        }
        /// <summary>
        /// Lays out NumberOfSuggestions equal buttons in one row across r, using the same spacing
        /// rule as the key grids so the bar lines up with them.
        /// </summary>
        private void defineSuggestionRegions(Rectangle r)
        {
            if (!Settings.SuggestionsEnabled) return;
            if (suggestionRegionsManager != null) suggestionRegionsManager.Dispose();
            suggestionRegionsManager = null;

            // Spacing scales with the height of r; for example, a height of 600 with
            // RelativeSpacing 0.02 gives 12 pixels.
            int spacing = (int)(r.Height * additionalSettings.RelativeSpacing);
            // With width 1000, four buttons and spacing 12, the three gaps take 36, leaving (1000
            // - 36) / 4 = 241 pixels per button.
            int buttonWidth = (r.Width - (additionalSettings.NumberOfSuggestions - 1) * spacing) / additionalSettings.NumberOfSuggestions;
            // The bar takes SuggestionsBarRelativeSize of the height, minus one spacing that
            // separates it from the key grid; 0.2 of 600 minus 12 gives 108.
            int buttonHeight = (int)(additionalSettings.SuggestionsBarRelativeSize * r.Height - spacing);
            // SuggestionsPosition Above puts the bar at the top; any other value puts it at the
            // bottom.
            int buttonTop = additionalSettings.SuggestionsPosition == TwoStepKeyboardSettings.SuggestionsPanelPosition.Above ? r.Top : r.Bottom - buttonHeight;
 
            // The dictionary is cleared before new ids are added so that ids from the disposed
            // manager cannot collide with the new ones.
            suggestionButtonRegions.Clear();
            suggestionRegionsManager = new GazeDwellTimeControlsManager(Settings.Eyetracker, filter, Settings.DwellTime,
                Settings.ActivationTime, Settings.EyeSide, Settings.InitialInactivityTime,
                GazeDwellTimeControlsManager.ManagerControlType.Control,
                container);

            for (int i = 0; i < additionalSettings.NumberOfSuggestions; i++)
            {
                SuggestionButton button = new SuggestionButton(""); 
                button.BackColor = Settings.SuggestionRegionBackgroundColor;
                button.ForeColor = Settings.SuggestionTextColor;
                button.ProgressBarColor = Settings.ReactionLetterColor;

                SuggestionButtonRegion suggestionButtonRegion = new SuggestionButtonRegion(button,
                    new Rectangle(r.Left + i * (buttonWidth + spacing), buttonTop, buttonWidth, buttonHeight));
                int id = suggestionRegionsManager.AddRegion(suggestionButtonRegion.Shape, true, 
                    suggestionButtonReaction, suggestionButtonActivation, suggestionButtonReturnToNormal, suggestionButtonActivationProgress);
                suggestionButtonRegions.Add(id, suggestionButtonRegion);
            }
        }
        /// <summary>
        /// Splits Settings.Letters into nearly equal groups and lays out one button per group, plus
        /// optional supervowel and digit buttons and a final space, punctuation and backspace
        /// button, in a grid of NumberOfFirstStepButtons / 2 columns.
        /// </summary>
        private void defineFirstStepRegions(Rectangle r)
        {
            if (firstStepRegionsManager != null) firstStepRegionsManager.Dispose();
            firstStepRegionsManager = null;

            int numberOfButtons = (int)additionalSettings.NumberOfFirstStepButtons;
            int numberOfLetterButtons = numberOfButtons - 1;//one button is for space and control keys
            // The supervowel and digit buttons each take one of the button slots, leaving fewer
            // for letters.
            if (Settings.UseSupervowel) numberOfLetterButtons--;
            if (additionalSettings.IncludeDigits) numberOfLetterButtons--;

            // Capacity is the rounded-up share per letter button; 26 letters over 6 letter buttons
            // gives ceil(26 / 6) = 5.
            int buttonCapacity = (int)Math.Ceiling(1.0 * Settings.Letters.Length / numberOfLetterButtons);
            int[] capacities = new int[numberOfLetterButtons];

            // Every group starts one below that capacity, and the remainder is then handed out one
            // by one from the first group; in the example, 6 × 4 = 24 leaves 2, so the sizes
            // become 5, 5, 4, 4, 4, 4. Sizes never differ by more than one, and the larger groups
            // come first.
            for (int i = 0; i < numberOfLetterButtons; i++) capacities[i] = buttonCapacity - 1;
            int rest = Settings.Letters.Length - capacities.Sum();
            for (int i = 0; i < rest; i++) capacities[i]++;

            int index = 0;
            char[][] letterGroups = new char[numberOfLetterButtons][];

            for (int row = 0; row < numberOfLetterButtons; row++)
            {
                List<char> letterList = new List<char>();

                for (int i = 0; i < capacities[row]; i++)
                {
                    int pos = index + i;
                    if (pos >= Settings.Letters.Length) break;
                    // Case is fixed when the groups are built, so a later Shift or CapsLock change
                    // shows only after the regions are rebuilt.
                    char l = char.ToLower(Settings.Letters[pos]);
                    if (state.Shift || state.CapsLock) l = char.ToUpper(l);
                    letterList.Add(l);
                }

                letterGroups[row] = letterList.ToArray();
                // The index advances by the actual group length, which is shorter than the
                // capacity only when the letters ran out.
                index += letterGroups[row].Length;
            }

            int spacing = (int)(r.Height * additionalSettings.RelativeSpacing);
            int suggestionHeight = Settings.SuggestionsEnabled ? (int)(additionalSettings.SuggestionsBarRelativeSize * r.Height) : 0;
            // Buttons form two rows; 8 buttons give 4 per row.
            int numberOfButtonsInRow = numberOfButtons / 2;

            int buttonWidth = (r.Width - (numberOfButtonsInRow - 1) * spacing) / numberOfButtonsInRow;
            // Two button rows share whatever height the suggestion bar leaves, with one spacing
            // between the rows.
            int buttonHeight = (r.Height - suggestionHeight - spacing) / 2;
            int buttonTop = r.Top;

            // With the bar above, the grid moves down by the bar's height; otherwise the bar
            // occupies the bottom of r.
            if (additionalSettings.SuggestionsPosition == TwoStepKeyboardSettings.SuggestionsPanelPosition.Above) buttonTop += suggestionHeight;

            firstStepButtonRegions.Clear();
            firstStepRegionsManager = new GazeDwellTimeControlsManager(Settings.Eyetracker,
                filter, Settings.DwellTime, Settings.ActivationTime, Settings.EyeSide,
                Settings.InitialInactivityTime, GazeDwellTimeControlsManager.ManagerControlType.Control,
                container);

            int ix = 0, iy = 0;
            // Steps the grid position left to right and wraps to the next row after
            // numberOfButtonsInRow buttons.
            Action increaseIndex = () =>
            {
                ix++;
                if (ix >= numberOfButtonsInRow)
                {
                    iy++;
                    ix = 0;
                }
            };

            // Creates and colors the button, registers it at the current grid cell with the
            // first-step callbacks, records it under the returned id, and moves to the next cell,
            // so call order sets each button's position.
            Action<char[]> addFirstStepButton = (char[] letters) =>
            {
                FirstStepButton button = new FirstStepButton(letters);

                button.BackColor = Settings.DefaultRegionBackgroundColor;
                button.ForeColor = Settings.DefaultLetterColor;
                button.ProgressBarColor = Settings.ReactionLetterColor;
                // The supervowel button is recognised by its first character and gets the vowel
                // colors when vowel highlighting is on.
                if (letters[0] == '◊' && Settings.HighlightVowels)
                {
                    button.BackColor = Settings.VowelRegionBackgroundColor;
                    button.ForeColor = Settings.VowelLetterColor;
                }

                FirstStepButtonRegion buttonRegion = new FirstStepButtonRegion(button,
                    new Rectangle(r.Left + ix * (buttonWidth + spacing), buttonTop + iy * (buttonHeight + spacing), buttonWidth, buttonHeight));
                int id = firstStepRegionsManager.AddRegion(buttonRegion.Shape, true,
                    firstStepButtonReaction, firstStepButtonActivation, firstStepButtonReturnToNormal, firstStepButtonActivationProgress);
                firstStepButtonRegions.Add(id, buttonRegion);

                increaseIndex();
            };

            // Fixed order: supervowel, digits, letter groups, and finally the space button whose
            // group also holds punctuation and the backspace character (char)8.
            if (Settings.UseSupervowel) addFirstStepButton(new char[] { '◊' });
            if (additionalSettings.IncludeDigits) addFirstStepButton(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
            foreach (var range in letterGroups) addFirstStepButton(range);
            addFirstStepButton(new char[] { ' ', '.', '?', ',', '@', (char)8 });
        }
        /// <summary>
        /// Rebuilds the second-step grid for lettersSelectedInFirstStep, using the rectangle saved
        /// by the last call that passed one, since the reaction handler calls it with no argument.
        /// </summary>
        private void defineSecondStepRegions(Rectangle? r = null)
        {
            // Saving r before the null check lets defineRegions store the layout rectangle even
            // when no group has been chosen yet.
            if (r != null) drawingRectangleForSecondStepRegions = r;
            if (lettersSelectedInFirstStep == null) return;
            if (r == null)
            {
                if (drawingRectangleForSecondStepRegions == null) return;
                r = drawingRectangleForSecondStepRegions;
            }
            if (secondStepRegionsManager != null) secondStepRegionsManager.Dispose();
            secondStepRegionsManager = null;
            // Forces a garbage collection right after the previous manager is disposed.
            GC.Collect();
            int numberOfButtonRows = 2;
            int spacing = (int)(r.Value.Height * additionalSettings.RelativeSpacing);
            int suggestionHeight = Settings.SuggestionsEnabled ? (int)(additionalSettings.SuggestionsBarRelativeSize * r.Value.Height) : 0;
            // One extra cell is counted for the Go back button, and the cells are split over two
            // rows; 5 letters give ceil(6 / 2) = 3 columns.
            int buttonColumns = (int)Math.Ceiling(1.0 * (lettersSelectedInFirstStep.Length + 1) / numberOfButtonRows);

            int buttonWidth = (r.Value.Width - (buttonColumns - 1) * spacing) / buttonColumns;
            int buttonHeight = (r.Value.Height - suggestionHeight - spacing) / 2;
            int buttonTop = r.Value.Top;

            if (additionalSettings.SuggestionsPosition == TwoStepKeyboardSettings.SuggestionsPanelPosition.Above) buttonTop += suggestionHeight;

            secondStepButtonRegions.Clear();
            // Unlike the other two managers, this one is given TimeSpan.Zero instead of
            // Settings.InitialInactivityTime.
            secondStepRegionsManager = new GazeDwellTimeControlsManager(Settings.Eyetracker,
                filter, Settings.DwellTime, Settings.ActivationTime, Settings.EyeSide,
                TimeSpan.Zero, GazeDwellTimeControlsManager.ManagerControlType.Control,
                container);

            int ix = 0, iy = 0;
            foreach (char letter in lettersSelectedInFirstStep)
            {
                // The backspace character gets a readable "Backspace" label; other keys get a null
                // description.
                KeyButton button = new KeyButton(letter, null, letter == (char)8 ? "Backspace" : null, null); 
                button.BackColor = Settings.DefaultRegionBackgroundColor;
                button.ForeColor = Settings.DefaultLetterColor;
                button.ProgressBarColor = Settings.ReactionLetterColor;
                if (Settings.HighlightVowels && IsVowel(button.Letter)) { button.ForeColor = Settings.VowelLetterColor; button.BackColor = Settings.VowelRegionBackgroundColor; }

                SecondStepButtonRegion buttonRegion = new SecondStepButtonRegion(button,
                    new Rectangle(r.Value.Left + ix * (buttonWidth + spacing), buttonTop + iy * (buttonHeight + spacing), buttonWidth, buttonHeight));
                int id = secondStepRegionsManager.AddRegion(buttonRegion.Shape, true,
                    secondStepButtonReaction, secondStepButtonActivation, secondStepButtonReturnToNormal, secondStepButtonActivationProgress);
                secondStepButtonRegions.Add(id, buttonRegion);

                ix++;
                if (ix >= buttonColumns)
                {
                    iy++;
                    ix = 0;
                }
            }

            // Go back carries character 0, which secondStepButtonReaction treats as "type
            // nothing". It takes the cell after the last letter, so with 5 letters in 3 columns it
            // lands at column 2 of the second row.
            var buttonBack = new SecondStepButtonRegion(new KeyButton((char)0, null, "  Go back", null)
            {
                BackColor = Settings.DefaultRegionBackgroundColor,
                ForeColor = Settings.DefaultLetterColor,
                ProgressBarColor = Settings.ReactionLetterColor
            },
                new Rectangle(r.Value.Left + ix * (buttonWidth + spacing), buttonTop + iy * (buttonHeight + spacing), buttonWidth, buttonHeight));
            int idBack = secondStepRegionsManager.AddRegion(buttonBack.Shape, true,
                secondStepButtonReaction, secondStepButtonActivation, secondStepButtonReturnToNormal, secondStepButtonActivationProgress);
            secondStepButtonRegions.Add(idBack, buttonBack);
        }

        /// <summary>
        /// Suggestions are built first; the first-step layout does not read them, but both size
        /// their grids around the same bar height taken from settings. The second step is rebuilt
        /// only if a group is already selected.
        /// </summary>
        protected void defineRegions(Rectangle r)
        {
            this.defineSuggestionRegions(r);
            defineFirstStepRegions(r);
            defineSecondStepRegions(r);
        }
        /// <summary>
        /// A first-step button carries its character group; its caption is the characters joined by
        /// single spaces, for example "a b c", or "---" for a null group.
        /// </summary>
        protected class FirstStepButton : Button
        {
            private static string prepareDescription(char[] letters)
            {
                if (letters == null) return "---";

                string description = "";
                foreach (char letter in letters) description = description + letter + " ";
                return description.TrimEnd();
            }

            public char[] Letters { get; private set; }

            public FirstStepButton(char[] letters) : base(prepareDescription(letters), null)
            {
                this.Letters = letters;
            }

            public bool ContainsLetter(char letter)
            {
                return Letters.Contains(letter);
            }
        }

        /// <summary>
        /// Holds both a System.Drawing rectangle, used for painting, and an equal
        /// Geometry.Rectangle shape, which is registered with the managers and used for click
        /// hit-tests.
        /// </summary>
        protected abstract class ButtonRegion
        {
            public Button Button { get; protected set; }
            public Rectangle Rectangle { get; private set; }
            public Geometry.Rectangle Shape { get; private set; }
            public string Description { get { return this.Button.Description; } }

            public ButtonRegion(Rectangle rectangle)
            {
                this.Rectangle = rectangle;
                this.Shape = new Geometry.Rectangle(this.Rectangle.Left, this.Rectangle.Top, this.Rectangle.Width, this.Rectangle.Height);
            }
        }
        protected class FirstStepButtonRegion : ButtonRegion
        {
            public FirstStepButtonRegion(FirstStepButton button, Rectangle rectangle) : base(rectangle)
            {
                this.Button = button;
            }
        }
        protected class SecondStepButtonRegion : ButtonRegion
        {
            public SecondStepButtonRegion(KeyButton button, Rectangle rectangle) : base(rectangle)
            {
                this.Button = button;
            }
        }
        protected class SuggestionButtonRegion : ButtonRegion
        {
            public SuggestionButtonRegion(SuggestionButton button, Rectangle rectangle) : base(rectangle)
            {
                this.Button = button;
            }
        }
        #endregion
        #region defining reactions
        /// <summary>
        /// Shared by all three activation callbacks: switches the button to the activated colors
        /// and asks for a redraw.
        /// </summary>
        private void buttonActivation(Button button)
        {
            button.ForeColor = Settings.ActivatedLetterColor;
            button.BackColor = Settings.ActivatedRegionBackgroundColor;

            onRedrawRequired();
        }
        /// <summary>
        /// Each per-set wrapper resolves the region id in its own dictionary, so an id is only
        /// meaningful together with the manager that issued it.
        /// </summary>
        private void firstStepButtonActivation(int regionId, RegionStateChangedEventArgs e)
        {
            var button = firstStepButtonRegions[regionId].Button;
            buttonActivation(button);
        }
        private void secondStepButtonActivation(int regionId, RegionStateChangedEventArgs e)
        {
            var button = secondStepButtonRegions[regionId].Button;
            buttonActivation(button);
        }
        private void suggestionButtonActivation(int regionId, RegionStateChangedEventArgs e)
        {
            var button = suggestionButtonRegions[regionId].Button;
            buttonActivation(button);
        }
        /// <summary>
        /// Selects the group. The supervowel types '◊' at once and stays on the first step; any
        /// other group rebuilds the second-step grid for it and hands gaze control to that grid.
        /// </summary>
        private void firstStepButtonReaction(int regionId, RegionStateChangedEventArgs e)
        {
            var button = firstStepButtonRegions[regionId].Button as FirstStepButton;

            button.ForeColor = Settings.ReactionLetterColor;
            button.BackColor = Settings.ReactionRegionBackgroundColor;

            lettersSelectedInFirstStep = button.Letters;
            if (lettersSelectedInFirstStep[0] == '◊')
            {
                this.addChar('◊');
            }
            else
            {
                defineSecondStepRegions();
                currentStep = Step.Second;
                switchRegionManager();
            }

            onRedrawRequired();
        }
        /// <summary>
        /// Types the chosen character and always returns to the first step. Backspace removes the
        /// last character of Text if there is one, Go back (char 0) types nothing, and every other
        /// character goes through addChar.
        /// </summary>
        private void secondStepButtonReaction(int regionId, RegionStateChangedEventArgs e)
        {
            var button = secondStepButtonRegions[regionId].Button as KeyButton;

            button.ForeColor = Settings.ReactionLetterColor;
            button.BackColor = Settings.ReactionRegionBackgroundColor;

            char letter = button.Letter;
            // Backspace is handled before the switch, which then only has to keep characters 0 and
            // 8 away from addChar.
            if (letter == (char)8 && Text.Length > 0) Text = Text.Substring(0, Text.Length - 1);
            switch (letter)
            {
                case (char)0: break;
                case (char)8: break;
                default: addChar(letter); break;
            }

            currentStep = Step.First;
            switchRegionManager();

            onRedrawRequired();
        }
        /// <summary>
        /// A button with an empty or whitespace word does nothing except get redrawn; a real word
        /// is applied through useWordSuggestion and resets the keyboard to the first step.
        /// </summary>
        private void suggestionButtonReaction(int regionId, RegionStateChangedEventArgs e)
        {
            var button = suggestionButtonRegions[regionId].Button as SuggestionButton;

            button.ForeColor = Settings.SuggestionTextColor;
            button.BackColor = Settings.SuggestionRegionBackgroundColor;

            string word = button.Word;
            if (!string.IsNullOrWhiteSpace(word))
            {
                useWordSuggestion(word);
                currentStep = Step.First;
                switchRegionManager();
            }
            onRedrawRequired();
        }

        /// <summary>
        /// Restores the resting colors in priority order: default colors, then vowel colors for
        /// vowel keys or the supervowel button, then suggestion colors for suggestion buttons. It
        /// also clears the progress bar left over from an interrupted dwell.
        /// </summary>
        private void buttonReturnToNormal(Button button)
        {
            button.ForeColor = Settings.DefaultLetterColor;
            button.BackColor = Settings.DefaultRegionBackgroundColor;
            if (button is KeyButton && Settings.HighlightVowels && IsVowel((button as KeyButton).Letter) ||
                button is FirstStepButton && Settings.HighlightVowels && (button as FirstStepButton).Letters[0] == '◊')
            { button.ForeColor = Settings.VowelLetterColor; button.BackColor = Settings.VowelRegionBackgroundColor; }
            if (button is SuggestionButton) { button.ForeColor = Settings.SuggestionTextColor; button.BackColor = Settings.SuggestionRegionBackgroundColor; }

            button.ProgressBarValue = 0;
            onRedrawRequired();
        }
        private void firstStepButtonReturnToNormal(int regionId, RegionStateChangedEventArgs e)
        {
            var button = firstStepButtonRegions[regionId].Button;
            buttonReturnToNormal(button);
        }
        private void secondStepButtonReturnToNormal(int regionId, RegionStateChangedEventArgs e)
        {
            var button = secondStepButtonRegions[regionId].Button;
            buttonReturnToNormal(button);
        }
        private void suggestionButtonReturnToNormal(int regionId, RegionStateChangedEventArgs e)
        {
            var button = suggestionButtonRegions[regionId].Button;
            buttonReturnToNormal(button);
        }
        /// <summary>
        /// The progress value is stored only when ShowButtonProgressBars is set, but a redraw is
        /// requested either way.
        /// </summary>
        private void buttonActivationProgress(Button button, double percent)
        {
            if (additionalSettings.ShowButtonProgressBars) button.ProgressBarValue = percent;
            onRedrawRequired();
        }
        private void firstStepButtonActivationProgress(int regionId, RegionActivationProgressEventArgs e)
        {
            var button = firstStepButtonRegions[regionId].Button;
            buttonActivationProgress(button, e.Percent);
        }
        private void secondStepButtonActivationProgress(int regionId, RegionActivationProgressEventArgs e)
        {
            var button = secondStepButtonRegions[regionId].Button;
            buttonActivationProgress(button, e.Percent);
        }
        private void suggestionButtonActivationProgress(int regionId, RegionActivationProgressEventArgs e)
        {
            var button = suggestionButtonRegions[regionId].Button;
            buttonActivationProgress(button, e.Percent);
        }
        #endregion
        #region drawing
        protected SpecialButtons specialButtons = new SpecialButtons();

        /// <summary>
        /// Paints one button: a fill, a 2-pixel border, an optional inner border when pressed, a
        /// centered caption, and a progress line along the top edge. When the keyboard is inactive,
        /// the fill uses the background color and the caption and border use the inactive color.
        /// </summary>
        protected void drawButton(Graphics g, ButtonRegion buttonRegion, bool pressed)
        {
            var button = buttonRegion.Button;
            var r = buttonRegion.Rectangle;

            var darkerBrush = new SolidBrush(state.Inactive ? Settings.BackgroundColor : button.BackColor);
            var darkerPen = new Pen(state.Inactive ? Settings.InactiveLetterColor : button.ForeColor, 2);

            g.FillRectangle(darkerBrush, r);
            g.DrawRectangle(darkerPen, r);
            float size;
            if (pressed)
            {
                // The inner border is inset by twice the pen width, which is 4 pixels.
                float distance = darkerPen.Width * 2;
                g.DrawRectangle(darkerPen, r.Left + distance, r.Top + distance, r.Width - 2 * distance, r.Height - 2 * distance);
            }

            darkerBrush.Color = state.Inactive ? Settings.InactiveLetterColor : button.ForeColor;
            // A key whose character matches, ignoring case, one of the first
            // NumberOfSuggestedLetters suggested letters gets its caption in the reaction color.
            if (Settings.SuggestionsEnabled && SuggestedLetters != null && button is KeyButton)
            {
                char letter = char.ToUpper((button as KeyButton).Letter);
                for (int i = 0; i < Math.Min(SuggestedLetters.Length, Settings.NumberOfSuggestedLetters); i++)
                {
                    if (letter == char.ToUpper(SuggestedLetters[i])) darkerBrush.Color = Settings.ReactionLetterColor;
                }
            }
            // Captions use size 30; suggestion words use 20 so that longer words fit.
            size = 30;
            if (buttonRegion.Button is SuggestionButton) size = 20;
            var font = new Font(Settings.BaseFont.FontFamily, size);

            string description = button.Description;
            if (button is KeyButton && button.Description == null)
                description = state.Shift || state.CapsLock ? description.ToUpper() : description.ToLower();

            var letterSize = g.MeasureString(description, font);
            // A caption narrower than 95% of the button is drawn centered on one line. Otherwise
            // it is cut at half its length into two trimmed lines, for example "a b c d e" becomes
            // "a b" and "c d e", drawn just above and just below the vertical middle.
            if (letterSize.Width < 0.95 * r.Width)
                g.DrawString(description, font, darkerBrush, r.Left + r.Width / 2 - letterSize.Width / 2, r.Top + r.Height / 2 - letterSize.Height / 2);
            else
            {
                string description1 = description.Substring(0, description.Length / 2).TrimEnd();
                var letterSize1 = g.MeasureString(description1, font);
                string description2 = description.Substring(description.Length / 2).TrimStart();
                var letterSize2 = g.MeasureString(description2, font);
                g.DrawString(description1, font, darkerBrush, r.Left + r.Width / 2 - letterSize1.Width / 2, r.Top + r.Height / 2 - 5 * letterSize.Height / 4);
                g.DrawString(description2, font, darkerBrush, r.Left + r.Width / 2 - letterSize2.Width / 2, r.Top + r.Height / 2 + letterSize.Height / 4);
            }

            // The bar's length is ProgressBarValue times the inner width, so a value of 0.5 on a
            // 200-pixel button with 4-pixel insets gives a 96-pixel line.
            if (button.ProgressBarValue > 0)
            {
                float distance = darkerPen.Width * 2;
                darkerPen.Color = button.ProgressBarColor;
                g.DrawLine(darkerPen, r.Left + distance, r.Top + distance, r.Left + distance + (float)(button.ProgressBarValue * (r.Width - 2 * distance)), r.Top + distance);
            }
        }
        protected void drawSuggestionButtons(Graphics g)
        {
            foreach (var key in suggestionButtonRegions.Values)
                drawButton(g, key, false);
        }
        protected void drawFirstStepButtons(Graphics g)
        {
            foreach (var key in firstStepButtonRegions.Values)
                drawButton(g, key, false);
        }
        protected void drawSecondStepButtons(Graphics g)
        {
            foreach (var key in secondStepButtonRegions.Values)
                drawButton(g, key, false);
        }
        /// <summary>
        /// Compares against the last area used for layout; the initial value is the default empty
        /// rectangle, so the first draw with a real area triggers a layout.
        /// </summary>
        protected bool isAreaChanged(Rectangle area)
        {
            return !this.area.Equals(area);
        }
        protected Rectangle area;
        /// <summary>
        /// Region layout is recomputed only when the area changes, so redraws requested by the
        /// callbacks reuse the existing managers and buttons.
        /// </summary>
        public override void DrawKeyboard(Graphics g, Rectangle area)
        {
            if (isAreaChanged(area))
            {
                this.area = area;

                int spacingArround = 100;
                // The button area is inset 100 pixels at the left and right and starts 150 pixels
                // down, leaving room for the typed text; an area of 0, 0, 1920, 1080 gives a
                // rectangle at 100, 150 of size 1720 × 880.
                var r = new Rectangle(area.Left + spacingArround, area.Top + 3 * spacingArround / 2, area.Width - 2 * spacingArround, area.Height - 2 * spacingArround);
                defineRegions(r);
            }

            var brush = new SolidBrush(Settings.DefaultLetterColor);
            // The typed text is drawn with a trailing underscore as a caret at a fixed position
            // above the buttons.
            g.DrawString(Text + "_",
                new Font(FontFamily.GenericSansSerif, 20),
                brush, 100, 30);
            drawSuggestionButtons(g);

            //we draw selected keys:
            switch (currentStep)
            {
                case Step.First: drawFirstStepButtons(g); break;
                case Step.Second: drawSecondStepButtons(g); break;
            }
        }

        /// <summary>
        /// Last rectangle given to defineSecondStepRegions, reused when a first-step reaction
        /// rebuilds the grid with no argument.
        /// </summary>
        private Rectangle? drawingRectangleForSecondStepRegions;

        #endregion
        #region events
        /// <summary>
        /// Mouse fallback: any region whose shape contains the cursor gets its reaction called
        /// directly, with event arguments built from the owning manager's control, the cursor and
        /// the region's center.
        /// </summary>
        public override void MouseClicked(System.Drawing.Point cursorLocation)
        {
            Geometry.Point cursor = cursorLocation.ToBrivaRixPoint();
            //we choose from large buttons:
            foreach (var keyValuePair in suggestionButtonRegions)
            {
                int regionID = keyValuePair.Key;
                ButtonRegion buttonRegion = keyValuePair.Value;
                if (buttonRegion.Shape.Contains(cursor))
                    suggestionButtonReaction(regionID, new RegionStateChangedEventArgs(regionID, suggestionRegionsManager.GetControl(regionID),
                        cursorLocation, buttonRegion.Shape.Center.ToPoint().ToSystemDrawingPoint()));
            }

            //we select small buttons
            switch (currentStep)
            {
                case Step.First:
                    foreach (var keyValuePair in firstStepButtonRegions)
                    {
                        int regionID = keyValuePair.Key;
                        FirstStepButtonRegion buttonRegion = keyValuePair.Value;
                        if (buttonRegion.Shape.Contains(cursor))
                            firstStepButtonReaction(regionID, new RegionStateChangedEventArgs(regionID, firstStepRegionsManager.GetControl(regionID),
                                cursorLocation, buttonRegion.Shape.Center.ToPoint().ToSystemDrawingPoint()));
                    }
                    break;
                case Step.Second:
                    foreach (var keyValuePair in secondStepButtonRegions)
                    {
                        int regionID = keyValuePair.Key;
                        SecondStepButtonRegion buttonRegion = keyValuePair.Value;
                        if (buttonRegion.Shape.Contains(cursor))
                            secondStepButtonReaction(regionID, new RegionStateChangedEventArgs(regionID, secondStepRegionsManager.GetControl(regionID),
                                cursorLocation, buttonRegion.Shape.Center.ToPoint().ToSystemDrawingPoint()));
                    }
                    break;
            }
        }
        #endregion
    }
}
