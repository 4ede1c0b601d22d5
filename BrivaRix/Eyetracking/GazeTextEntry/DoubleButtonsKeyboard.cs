/*
 * Shows the base class's key buttons twice, in an upper and a lower band, and types a key's letter
 * when gaze enters and then leaves that key. defineShapes builds both bands through the base
 * layout. defineRegions then registers every resulting button region with a new enter-and-leave
 * manager and keeps a map from the manager's region ids back to the regions. Gaze callbacks and
 * mouse clicks both end in buttonAction, which adds the letter and asks for a redraw.
 */
namespace BrivaRix.Eyetracking.GazeTextEntry
{
    using BrivaRix.Geometry.WindowsForms;
    using static QuariLix.Collections.Vocabulary;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Keyboard consisting of a few oversized buttons with letters with currently used trace prediction word suggestions located on top.
    /// The text in the button represents prediction of most probable letters that will follow at the moment.
    /// </summary>
    public class DoubleButtonsKeyboard : BaseButtonsKeyboard
    {
        /// <summary>
        /// Gaze smoothing filter handed to each region manager that defineRegions builds.
        /// </summary>
        private GazeSmoothingFilter filter = null;
        /// <summary>
        /// Stored once in the constructor and reused every time defineRegions builds a new manager.
        /// </summary>
        private GazeEnterAndLeaveSettings gazeEnterAndLeaveSettings = null;
        /// <summary>
        /// Replaced on each defineRegions call; the ids it returns are the keys of _buttonRegions.
        /// </summary>
        private GazeEnterAndLeaveControlManager regionsManager = null;
        public override bool FullScreenOnly { get { return true; } }

        /// <summary>
        /// Cleared and refilled together with regionsManager, so it holds only ids issued by the
        /// current manager.
        /// </summary>
        private Dictionary<int, ButtonRegion> _buttonRegions = new Dictionary<int, ButtonRegion>();

        /// <summary>
        /// Creates the keyboard object.
        /// </summary>
        /// <param name="settings">General keyboard settings.</param>
        /// <param name="filter">Gaze smoothing filter.</param>
        /// <param name="additionalSettings">Additional settings specific for this type of keyboard.</param>
        /// <param name="searchMethod">Prediction method.</param>
        /// <param name="levensteinSearchingSettings">Additional, optional settings for searching with Levenstein method.</param>
        public DoubleButtonsKeyboard(GazeKeyboardSettings settings, GazeSmoothingFilter filter, ButtonsKeyboardSettings additionalSettings, SearchMethod searchMethod, LevenshteinSearchingSettings levensteinSearchingSettings, GazeEnterAndLeaveSettings gazeEnterAndLeaveSettings = null)
            : base(settings, additionalSettings, searchMethod, levensteinSearchingSettings)
        {
            this.TextProviderName = "Double Buttons Keyboard (E&L)";

            this.filter = filter;
            // Defaults are built only when the caller passes null; whichever settings result serve
            // every manager built later.
            if (gazeEnterAndLeaveSettings == null)
            {
                gazeEnterAndLeaveSettings = new GazeEnterAndLeaveSettings()
                {
                    AngleCalculatingAlgorithm = AngleCalculatingAlgorithm.CombinedMovingAverage,
                    AngleThresholdDeg = 60,
                    MinimalTimeThreshold = TimeSpan.Zero,
                    MaximalTimeThreshold = TimeSpan.FromMilliseconds(1000)
                };
            }
            this.gazeEnterAndLeaveSettings = gazeEnterAndLeaveSettings;
        }

        protected override void defineShapes(System.Drawing.Rectangle r, Button[][] keyButtons, bool dontClear = false)
        {
            // Both bands get 45% of the height and the middle 10% stays empty; for example
            // r.Height 1000 gives bands of (int)(1000 * 0.9 / 2) = 450, the upper one from r.Top
            // and the lower one from r.Top + 550.
            double spacingBetweenUpperAndBottomButtons = 0.1;
            int upperButtonsHeight = (int)(r.Height * (1 - spacingBetweenUpperAndBottomButtons) / 2);
            System.Drawing.Rectangle upperButtonsArea = new System.Drawing.Rectangle(r.Left, r.Top, r.Width, upperButtonsHeight);

            int bottomButtonsHeight = upperButtonsHeight;
            System.Drawing.Rectangle bottomButtonsArea = new System.Drawing.Rectangle(r.Left, r.Top + upperButtonsHeight + (int)(spacingBetweenUpperAndBottomButtons * r.Height), r.Width, bottomButtonsHeight);


            // The same keyButtons are laid out twice: first in the lower band with suggestions
            // below, then in the upper band with suggestions above, so both panels sit at the
            // outer edges. Only the second call passes dontClear: true. SuggestionsPosition stays
            // at Above afterwards.
            AdditionalSettings.SuggestionsPosition = ButtonsKeyboardSettings.SuggestionsPanelPosition.Below;
            base.defineShapes(bottomButtonsArea, keyButtons);

            AdditionalSettings.SuggestionsPosition = ButtonsKeyboardSettings.SuggestionsPanelPosition.Above;
            base.defineShapes(upperButtonsArea, keyButtons, dontClear: true);
        }



        protected override void defineRegions()
        {
            // The previous manager is disposed and collected before a new one is built, so two
            // managers are not active at once.
            if (regionsManager != null) regionsManager.Dispose();
            regionsManager = null;
            GC.Collect();

            _buttonRegions.Clear();

            regionsManager = new GazeEnterAndLeaveControlManager(Settings.Eyetracker, filter,
                Settings.EyeSide, Settings.InitialInactivityTime, gazeEnterAndLeaveSettings);

            // Every region the base layout produced is registered with the same buttonAction
            // callback.
            for (int i = 0; i < buttonRegions.Count; i++)
            {
                var keyboardButtonRegion = buttonRegions[i];
                int regionId = regionsManager.AddRegion(keyboardButtonRegion.Shape, buttonAction);
                _buttonRegions.Add(regionId, keyboardButtonRegion);
            }
        }

        /// <summary>
        /// An id missing from _buttonRegions throws KeyNotFoundException. A region whose button is
        /// not a KeyButton adds nothing but still triggers a redraw.
        /// </summary>
        private void buttonAction(int regionId, RegionStateChangedEventArgs e)
        {
            var keyboardButtonRegion = _buttonRegions[regionId];
            KeyButton keyButton = keyboardButtonRegion.Button as KeyButton;
            if (keyButton != null)
            {
                char letter = keyButton.Letter;
                addChar(letter);
            }
            onRedrawRequired();
        }

        /// <summary>
        /// The click is tested against every region's shape, and each region that contains it fires
        /// buttonAction. The event arguments carry the click location and the region's centre.
        /// </summary>
        public override void MouseClicked(System.Drawing.Point cursorLocation)
        {
            var pointOnScreen = Conversions.ToBrivaRixPoint(cursorLocation);

            foreach (var item in _buttonRegions)
            {
                int regionId = item.Key;
                var buttonRegion = item.Value;

                if (buttonRegion.Shape.Contains(pointOnScreen))
                {
                    buttonAction(regionId, new RegionStateChangedEventArgs(regionId, regionsManager.GetControl(regionId), cursorLocation, Conversions.ToSystemDrawingPoint(buttonRegion.Shape.Center.ToPoint())));
                }
            }
        }
    }
}
