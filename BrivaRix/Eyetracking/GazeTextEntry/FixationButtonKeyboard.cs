/*
 * Turns keyboard buttons into gaze regions. defineRegions rebuilds a GazeFixationControlsManager
 * and registers each button's rectangle with two callbacks, keeping a map from each returned
 * region id to its button region. When the manager invokes the reaction callback, buttonReaction
 * colors the button and then types a letter, runs an action or applies a suggestion.
 * buttonReturnToNormal restores the default, vowel or suggestion colors. MouseClicked sends clicks
 * through the same reaction path, and an EnabledChanged handler keeps the manager's Enabled flag
 * in step with the keyboard's.
 */
using BrivaRix.Eyetracking.GazeRuntimeAnalysis;
using static QuariLix.Collections.Vocabulary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BrivaRix.Geometry.WindowsForms;
namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Provides a gaze text entry keyboard whose buttons react to fixations.
    /// </summary>
    public class FixationButtonKeyboard : BaseButtonsKeyboard
    {
        #region fields
        GazeFixationControlsManager regionsManager;
        /// <summary>
        /// Keyed by the ids that AddRegion returns. Both callbacks look their button up here, so
        /// every id the manager can report must be present.
        /// </summary>
        private Dictionary<int, ButtonRegion> _buttonRegions = new Dictionary<int, ButtonRegion>();
        GazeEventsRuntimeAnalysisSettings analyserSettings;
        double timerIntervalMiliseconds;
        #endregion

        public FixationButtonKeyboard(GazeKeyboardSettings settings, ButtonsKeyboardSettings additionalSettings, SearchMethod searchMethod, 
            LevenshteinSearchingSettings levensteinSearchingSettings,GazeEventsRuntimeAnalysisSettings analyserSettings, 
            double timerIntervalMiliseconds)
            : base(settings, additionalSettings, searchMethod, levensteinSearchingSettings)
        {
            this.TextProviderName = "Fixation Buttons Keyboard";
            this.analyserSettings = analyserSettings;
            this.timerIntervalMiliseconds = timerIntervalMiliseconds;
            // The null check is needed because the manager exists only after defineRegions has run
            // at least once.
            this.EnabledChanged += (sender, e) =>
                {
                    if (regionsManager != null) regionsManager.Enabled = this.Enabled;
                };
        }

        public override void MouseClicked(Point cursorLocation)
        {
            var pt = cursorLocation.ToBrivaRixPoint();
            foreach (var region in _buttonRegions)
            {
                var key = region.Key;
                var buttonRegion = region.Value;
                // Regions are tested one by one with no early exit, so a point lying in
                // overlapping shapes fires every button that contains it.
                if (buttonRegion.Shape.Contains(pt))
                {
                    // The shape's center is passed as the region point. The manager is set here
                    // because the map is filled only after it is created.
                    buttonReaction(key, new RegionStateChangedEventArgs(key, regionsManager.GetControl(key),
                        cursorLocation, buttonRegion.Shape.Center.ToPoint().ToSystemDrawingPoint()));
                }
            }
        }

        protected override void defineRegions()
        {
            // The old manager is disposed, and the map is cleared below, so ids from it cannot mix
            // with ids from the new manager.
            if(regionsManager!=null) regionsManager.Dispose();
            regionsManager = null;
            System.GC.Collect();
            _buttonRegions.Clear();
            // The new manager starts with the keyboard's current Enabled state, because the change
            // handler fires only on later changes.
            regionsManager = new GazeFixationControlsManager(Settings.Eyetracker, analyserSettings,
                Settings.EyeSide,timerIntervalMiliseconds, Settings.InitialInactivityTime) { Enabled = this.Enabled };

            foreach (var bRegion in buttonRegions)
            {
                var id = regionsManager.AddRegion(bRegion.Rectangle, buttonReaction, buttonReturnToNormal);
                _buttonRegions.Add(id, bRegion);
            }
        }


        private void buttonReaction(int regionId, RegionStateChangedEventArgs e)
        {
            Button b = _buttonRegions[regionId].Button;

            b.ForeColor = Settings.ReactionLetterColor;
            b.BackColor = Settings.ReactionRegionBackgroundColor;

            if (b is KeyButton)
            {
                KeyButton ktb = (KeyButton)b;
                char letter = ktb.Letter;
                // The alternate letter is used only when Alt is on and the key defines one;
                // otherwise the primary letter is typed.
                if (state.Alt && ktb.AltLetter != null)
                    letter = (char)ktb.AltLetter;
                addChar(letter);
            }

            // The type checks are independent ifs, so a button matching several types runs each
            // matching branch.
            if (b is ActionButton)
                Text = ((ActionButton)b).Action(Text, state);

            if (b is SuggestionButton)
                useWordSuggestion(((SuggestionButton)b).Word);

            onRedrawRequired();
        }

        private void buttonReturnToNormal(int regionId, RegionStateChangedEventArgs e)
        {
            Button b = _buttonRegions[regionId].Button;

            b.ForeColor = Settings.DefaultLetterColor;
            b.BackColor = Settings.DefaultRegionBackgroundColor;
             
            // Vowel colors override the defaults only for key buttons, and only when highlighting
            // is enabled.
            if (b is KeyButton && Settings.HighlightVowels && IsVowel(((KeyButton)b).Letter))
            {
                b.ForeColor = Settings.VowelLetterColor;
                b.BackColor = Settings.VowelRegionBackgroundColor;
            }

            if (b is SuggestionButton)
            {
                b.ForeColor = Settings.SuggestionTextColor;
                b.BackColor = Settings.SuggestionRegionBackgroundColor;
            }
            onRedrawRequired();
        }
    }
}
