/*
 * Turns the laid-out button regions into gaze dwell-time targets and applies their effect on the
 * text. Each layout pass replaces the GazeDwellTimeControlsManager and registers every
 * ButtonRegion with four callbacks. Activation colors the button and progress fills its bar.
 * Reaction types a letter, runs an action or inserts a suggestion, and return to normal restores
 * the resting colors. Mouse clicks are hit-tested against the same shapes and go through the
 * reaction path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using BrivaRix.Eyetracking;
using BrivaRix.Geometry;
using BrivaRix.Geometry.WindowsForms;


using System.Windows.Forms;
using static QuariLix.Collections.Vocabulary;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class DwellTimeButtonKeyboard : BaseButtonsKeyboard
    {
        GazeDwellTimeControlsManager regionsManager;
        GazeSmoothingFilter filter;
        Control container;

        /// <summary>
        /// Maps the region ids returned by the manager to their button regions; every callback
        /// looks its button up here by id.
        /// </summary>
        Dictionary<int, ButtonRegion> _buttonRegions = new Dictionary<int, ButtonRegion>();



        public DwellTimeButtonKeyboard(GazeKeyboardSettings settings, GazeSmoothingFilter filter, ButtonsKeyboardSettings additionalSettings, SearchMethod searchMethod, LevenshteinSearchingSettings levensteinSearchingSettings, Control container)
            : base(settings, additionalSettings, searchMethod, levensteinSearchingSettings)
        {
            this.TextProviderName = "Dwell-time Buttons Keyboard";

            this.filter = filter;
            this.container = container;

            // The manager exists only after the first layout, so changes are forwarded only when
            // it is present, and defineRegions copies Enabled into each new manager.
            this.EnabledChanged += (sender, e) =>
            {
                if (this.regionsManager != null)
                    this.regionsManager.Enabled = this.Enabled;
            };
        }

        public override void MouseClicked(System.Drawing.Point cursorLocation)
        {
            // Every region whose shape contains the point reacts, not just the first.
            // regionsManager must already exist, which takes one DrawKeyboard call with a new
            // area.
            BrivaRix.Geometry.Point point = cursorLocation.ToBrivaRixPoint(); // this library (GazeKeyboards) use both System.Drawing (windows forms) and BrivaRix.Geometry...

            foreach (var pair in this._buttonRegions)
            {
                var key = pair.Key;
                var region = pair.Value;

                if (region.Shape.Contains(point))
                    buttonReaction(key, new RegionStateChangedEventArgs(key, regionsManager.GetControl(key), cursorLocation, region.Shape.Center.ToPoint().ToSystemDrawingPoint()));
            }
        }

        protected bool isAreaChanged(System.Drawing.Rectangle area)
        {
            return (!this.area.Equals(area));
        }

        protected override void defineRegions()
        {
            // The old manager is disposed before a new one is built so its regions stop reacting;
            // its ids no longer apply, so the map is cleared too.
            if (this.regionsManager != null)
                this.regionsManager.Dispose();
            this.regionsManager = null;
            GC.Collect();

            this._buttonRegions.Clear();

            this.regionsManager = new GazeDwellTimeControlsManager(
                    this.Settings.Eyetracker,
                    this.filter,
                    this.Settings.DwellTime,
                    this.Settings.ActivationTime,
                    this.Settings.EyeSide,
                    this.Settings.InitialInactivityTime,
                    GazeDwellTimeControlsManager.ManagerControlType.Mouse,
                    this.container) { Enabled = this.Enabled };

            foreach (var buttonRegion in buttonRegions)
            {
                // The returned id is the map key that all four callbacks receive.
                var key = this.regionsManager.AddRegion(buttonRegion.Shape, true,
                                                        new Action<int, RegionStateChangedEventArgs>(this.buttonReaction),
                                                        new Action<int, RegionStateChangedEventArgs>(this.buttonActivation),
                                                        new Action<int, RegionStateChangedEventArgs>(this.buttonReturnToNormal),
                                                        new Action<int, RegionActivationProgressEventArgs>(this.buttonActivationProgress));
                this._buttonRegions.Add(key, buttonRegion);
            }
        }

        private void buttonActivation(int regionId, RegionStateChangedEventArgs e)
        {
            Button button = this._buttonRegions[regionId].Button;
            button.ForeColor = this.Settings.ActivatedLetterColor;
            button.BackColor = this.Settings.ActivatedRegionBackgroundColor;

            this.onRedrawRequired();
        }

        private void buttonReaction(int regionId, RegionStateChangedEventArgs e)
        {
            Button button = this._buttonRegions[regionId].Button;
            button.ForeColor = this.Settings.ReactionLetterColor;
            button.BackColor = this.Settings.ReactionRegionBackgroundColor;

            if (button is KeyButton)
            {
                KeyButton keyButton = button as KeyButton;
                char letter = keyButton.Letter;
                // With Alt on, a key that has an alternate letter types that letter; keys without
                // one type their normal letter. Alt is not switched off here.
                if (this.state.Alt)
                    if (keyButton.AltLetter.HasValue)
                        letter = keyButton.AltLetter.Value;
                this.addChar(letter);
            }

            // SpecialButton derives from ActionButton, so Backspace, Shift, Caps Lock and Alt are
            // all handled here by replacing Text with the action's result.
            if (button is ActionButton)
                this.Text= (button as ActionButton).Action(this.Text, this.state);

            // An empty suggestion slot passes an empty Word.
            if (button is SuggestionButton)
                this.useWordSuggestion((button as SuggestionButton).Word);

            this.onRedrawRequired();
        }

        private void buttonReturnToNormal(int regionId, RegionStateChangedEventArgs e)
        {
            Button button = this._buttonRegions[regionId].Button;
            // Colors follow the same rules as the initial setup: defaults, then vowel colors for
            // vowel keys, then suggestion colors for suggestion buttons.
            button.ForeColor = this.Settings.DefaultLetterColor;
            button.BackColor = this.Settings.DefaultRegionBackgroundColor;

            if ((button is KeyButton) && this.Settings.HighlightVowels)
                if (IsVowel((button as KeyButton).Letter))
                {
                    button.ForeColor = this.Settings.VowelLetterColor;
                    button.BackColor = this.Settings.VowelRegionBackgroundColor;
                }

            if (button is SuggestionButton)
            {
                button.ForeColor = this.Settings.SuggestionTextColor;
                button.BackColor = this.Settings.SuggestionRegionBackgroundColor;
            }

            // The bar is cleared so an interrupted dwell does not leave a partial bar behind.
            button.ProgressBarValue = 0;

            this.onRedrawRequired();
        }

        private void buttonActivationProgress(int regionId, RegionActivationProgressEventArgs e)
        {
            Button button = this._buttonRegions[regionId].Button;
            // The value is stored only when bars are enabled, but a redraw is requested either
            // way; drawButton reads it as a fraction, sweeping 360 degrees times the value.
            if (this.AdditionalSettings.ShowButtonProgressBars)
                button.ProgressBarValue = e.Percent;

            this.onRedrawRequired();
        }
    }
}
