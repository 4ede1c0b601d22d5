/*
 * Lets a viewer control video playback by fixating their gaze on large buttons for rewind, fast
 * forward, volume, play/pause and brightness, on top of the base eyetracker video form. The
 * constructor sets up the layout: it can hide the brightness row and stretch the volume buttons
 * over it, move the buttons above the video, and switch to colour icons. It then records the form
 * size, which OnLoad uses to fit the form to the screen. OnShown builds the fixation manager from
 * the stored settings and registers each button as a region whose callbacks swap its icon and call
 * its click handler. Paint outlines every region in dashes for the first timer interval, and the
 * timer's repaint clears them.
 */
using Google.Apis.YouTube.v3.Data;
using BrivaRix.Eyetracking.GazeRuntimeAnalysis;
using BrivaRix.Eyetracking.GazeTextEntry;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.YouTube {
    public partial class FixationButtonsVideoForm : EyetrackerVideoForm {
        /// <summary>
        /// Recorded at the end of the constructor, after any hiding, stretching or swapping, so
        /// OnLoad rescales the final layout.
        /// </summary>
        private Size oryginalSize;
        private bool brightnessControlButtonsVisible;
        private bool buttonsOnTop;
        private bool colorIcons;
        /// <summary>
        /// This field and the next two are only kept until OnShown, where they are passed to the
        /// fixation manager.
        /// </summary>
        GazeEventsRuntimeAnalysisSettings analyserSettings;
        double timerIntervalMiliseconds;
        TimeSpan initialInactivityTime;
        /// <summary>
        /// Null until OnShown, so setGazeControlsEnabled and the FormClosed handler must only run
        /// after the form has been shown.
        /// </summary>
        GazeFixationControlsManager gazeFixationControlManager;
      
        public FixationButtonsVideoForm(
            string videoId,
            IEyetracker et,
            GazeSmoothingFilter filter,
            TimeSpan dwellTime,
            TimeSpan activationTime,
            TimeSpan moviesDwellTime,
            EyeSide eyeSide,
            GazeEventsRuntimeAnalysisSettings analyserSettings,
            double timerIntervalMiliseconds,
            TimeSpan initialInactivityTime,
            bool gazeCursorVisible,
            UIColorScheme colorScheme,
            bool brightnessControlButtonsVisible,
            bool searchButtonVisible,
            int initialSoundVolume,
            bool enableKeyboardControl,
            GazeTextEntrySettings gazeTextEntrySettings,
            GazeTextEditorSettings gazeTextEditorSettings,
            bool buttonsOnTop,
            bool colorIcons,
            MovEyeExperimentSettings experimentSettings
            )
            : base(videoId, et, filter, dwellTime, activationTime, moviesDwellTime, eyeSide, gazeCursorVisible, searchButtonVisible, initialSoundVolume, enableKeyboardControl, gazeTextEntrySettings, gazeTextEditorSettings, experimentSettings) {


            // Must run first, since every later line reads or moves the designer-created buttons.
            InitializeComponent();
            this.analyserSettings = analyserSettings;
            this.timerIntervalMiliseconds = timerIntervalMiliseconds;
            this.initialInactivityTime = initialInactivityTime;
            ApplyColorScheme(colorScheme);
            this.brightnessControlButtonsVisible = brightnessControlButtonsVisible;
            if (!this.brightnessControlButtonsVisible) {
                btnBrightnessDown.Enabled = false;
                btnBrightnessUp.Enabled = false;
                btnBrightnessDown.Visible = false;
                btnBrightnessUp.Visible = false;
                // Stretches each volume button down to the bottom of the hidden brightness button.
                // With designer values: 687 + 70 - 593 = 164 px high.
                btnVolumeDown.Height = btnBrightnessDown.Bottom - btnVolumeDown.Top;
                btnVolumeUp.Height = btnBrightnessUp.Bottom - btnVolumeUp.Top;
            }
            this.buttonsOnTop = buttonsOnTop;
            // Runs after the stretch, so with brightness hidden the 164 px volume buttons are
            // placed at y = 12 and end at 176, above the video at 195.
            if (buttonsOnTop) SwapWebBrowserWithButtons();
            this.colorIcons = colorIcons;
            if (colorIcons) {
                btnRewind.Image = Properties.Resources.doublerewindCOLOR;
                btnFastForward.Image = Properties.Resources.doublefastforwardCOLOR;
                btnVolumeDown.Image = Properties.Resources.volumedownCOLOR;
                btnVolumeUp.Image = Properties.Resources.volumeupCOLOR;
                btnPlayPause.Image = Properties.Resources.playpause3COLOR;
                btnBrightnessDown.Image = Properties.Resources.brightnessdownCOLOR;
                btnBrightnessUp.Image = Properties.Resources.brightnessupCOLOR;
            }
            oryginalSize = this.Size;
        }

        /// <summary>
        /// The two rows trade places. Play/pause and brightness go to y = 12, next to the screen
        /// edge, and rewind and volume go to y = 106 (volume to 12 when stretched over the hidden
        /// brightness row). That keeps the 24 px gap of the 593/687 layout. The video then starts at y = 195.
        /// </summary>
        private void SwapWebBrowserWithButtons() {
            webBrowser.Location = new Point(12, 195);
            lbVideoTitle.Location = new Point(12, 725);
            lbProgressBarContent.Location = new Point(12, 725);
            progressBar.Location = new Point(124, 725);
            btnPlayPause.Location = new Point(btnPlayPause.Location.X, 12);
            btnBrightnessUp.Location = new Point(btnBrightnessUp.Location.X, 12);
            btnBrightnessDown.Location = new Point(btnBrightnessDown.Location.X, 12);
            btnRewind.Location = new Point(btnRewind.Location.X, 106);
            btnFastForward.Location = new Point(btnFastForward.Location.X, 106);
            btnVolumeDown.Location = new Point(btnVolumeDown.Location.X, brightnessControlButtonsVisible ? 106 : 12);
            btnVolumeUp.Location = new Point(btnVolumeUp.Location.X, brightnessControlButtonsVisible ? 106 : 12);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
             // Scales relative to the size recorded in the constructor.
             ControlsRescalingHelper.FitFormToScreen(this, oryginalSize);
        }

        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            
            // The manager is built here, after OnLoad has rescaled the form, so the button bounds
            // it reads in initGazeFixationControlsManager are the final ones.
            initGazeFixationControlsManager();
        }
        #region Button Events

        private void btnRewind_Click(object sender, EventArgs e) {
            rewind(10);
        }

        private void btnFastForward_Click(object sender, EventArgs e) {
            fastforward(10);
        }

        private void btnVolumeDown_Click(object sender, EventArgs e) {
            volumeDown();
        }

        private void btnVolumeUp_Click(object sender, EventArgs e) {
            volumeUp();
        }

        private void btnPlayPause_Click(object sender, EventArgs e) {
            playPause();
        }

        private void btnBrightnessDown_Click(object sender, EventArgs e) {
            brightnessDown();
        }

        private void btnBrightnessUp_Click(object sender, EventArgs e) {
            brightnessUp();
        }
        #endregion
        private void initGazeFixationControlsManager() {

            var bounds = btnPlayPause.Bounds;
            // Widens the play/pause target. The right edge and the edge facing the video stay on
            // the button, and the region extends far past the screen edge and to the left. With
            // designer bounds (12, 687, 447, 70) at the bottom, it becomes (-882, 687, 1341, 700).
            // With buttons on top (y = 12), the top becomes 12 - 630 = -618, and the bottom 82
            // matches the button bottom.
            var playPauseFixationBounds = new Rectangle(bounds.Left - 2 * bounds.Width, bounds.Top - (buttonsOnTop ? 9 * bounds.Height : 0), 3 * bounds.Width, 10 * bounds.Height);

            gazeFixationControlManager = new GazeFixationControlsManager(et, analyserSettings, eyeSide, timerIntervalMiliseconds, initialInactivityTime);

            // Each region follows the same pattern. The first callback shows the DARK icon and
            // calls the matching click handler. The second restores the COLOR or plain icon
            // according to colorIcons.
            gazeFixationControlManager.AddRegion(btnRewind,
                null,
                (regionId, e) => {
                    btnRewind.Image = Properties.Resources.doublerewindDARK;
                    btnRewind_Click(e.Control, EventArgs.Empty);
                }, (regionId, e) => {
                    btnRewind.Image = colorIcons ? Properties.Resources.doublerewindCOLOR : Properties.Resources.doublerewind;
                });

            gazeFixationControlManager.AddRegion(btnFastForward,
                null,
                (regionId, e) => {
                    btnFastForward.Image = Properties.Resources.doublefastforwardDARK;
                    btnFastForward_Click(e.Control, EventArgs.Empty);
                }, (regionId, e) => {
                    btnFastForward.Image = colorIcons ? Properties.Resources.doublefastforwardCOLOR : Properties.Resources.doublefastforward;
                });

            gazeFixationControlManager.AddRegion(btnVolumeDown,
                null,
                (regionId, e) => {
                    btnVolumeDown.Image = Properties.Resources.volumedownDARK;
                    btnVolumeDown_Click(e.Control, EventArgs.Empty);
                }, (regionId, e) => {
                    btnVolumeDown.Image = colorIcons ? Properties.Resources.volumedownCOLOR : Properties.Resources.volumedown;
                });

            gazeFixationControlManager.AddRegion(btnVolumeUp,
                null,
                (regionId, e) => {
                    btnVolumeUp.Image = Properties.Resources.volumeupDARK;
                    btnVolumeUp_Click(e.Control, EventArgs.Empty);
                }, (regionId, e) => {
                    btnVolumeUp.Image = colorIcons ? Properties.Resources.volumeupCOLOR : Properties.Resources.volumeup;
                });
          
            gazeFixationControlManager.AddRegion(btnPlayPause,
                playPauseFixationBounds,
                (regionId, e) => {
                    btnPlayPause.Image = Properties.Resources.playpause3DARK;
                    btnPlayPause_Click(e.Control, EventArgs.Empty);
                }, (regionId, e) => {
                    btnPlayPause.Image = colorIcons ? Properties.Resources.playpause3COLOR : Properties.Resources.playpause3;
                });

            // Brightness regions are registered only when brightness control is supported and the
            // buttons were not hidden. Otherwise both buttons are disabled, and if they were meant
            // to be visible they stay on screen but inactive.
            if (brightness.SupportForBrightnessControl && brightnessControlButtonsVisible) {
                gazeFixationControlManager.AddRegion(btnBrightnessDown,
                    null,
                    (regionId, e) => {
                        btnBrightnessDown.Image = Properties.Resources.brightnessdownDARK;
                        btnBrightnessDown_Click(e.Control, EventArgs.Empty);
                    }, (regionId, e) => {
                        btnBrightnessDown.Image = colorIcons ? Properties.Resources.brightnessdownCOLOR : Properties.Resources.brightnessdown;
                    });

                gazeFixationControlManager.AddRegion(btnBrightnessUp,
                    null,
                    (regionId, e) => {
                        btnBrightnessUp.Image = Properties.Resources.brightnessupDARK;
                        btnBrightnessUp_Click(e.Control, EventArgs.Empty);
                    }, (regionId, e) => {
                        btnBrightnessUp.Image = colorIcons ? Properties.Resources.brightnessupCOLOR : Properties.Resources.brightnessup;
                    });
            } else {
                btnBrightnessDown.Enabled = false;
                btnBrightnessUp.Enabled = false;
            }
            
         }

        /// <summary>
        /// Set when the form is constructed, not when it is shown, so the outline window counts
        /// from construction.
        /// </summary>
        DateTime startTime = DateTime.Now;
        private void FixationButtonsVideoForm_Paint(object sender, PaintEventArgs e) {

            if (gazeDwellTimeControlsManager != null) {
                // Outlines are drawn only while less than the timer interval (30000 ms in the
                // designer) has passed since startTime. A new dashed pen is created on each paint.
                if (DateTime.Now - startTime < TimeSpan.FromMilliseconds(timerWyłączającyRamki.Interval)) {
                    Pen pen = new Pen(Color.BlueViolet, 2);
                    pen.DashStyle = DashStyle.DashDotDot;
                    gazeDwellTimeControlsManager.DrawRegions(e.Graphics, pen);
                }
            }

            // Fixation regions use a different colour from the dwell-time regions above, so the
            // two kinds can be told apart on screen.
            if (gazeFixationControlManager != null) {
                if (DateTime.Now - startTime < TimeSpan.FromMilliseconds(timerWyłączającyRamki.Interval)) {
                    Pen pen = new Pen(Color.PaleVioletRed, 2);
                    pen.DashStyle = DashStyle.DashDotDot;
                    gazeFixationControlManager.DrawRegions(e.Graphics, pen);
                }
            }
        }

        private void timerWyłączającyRamki_Tick(object sender, EventArgs e) {
            // The repaint forces Paint to run again. From the first tick onward the elapsed time
            // is at least the interval, so the outlines are no longer drawn.
            Refresh();
        }

        protected override void setGazeControlsEnabled(bool enabled) {
            // The base controls are toggled first, then the fixation manager, so both gaze
            // mechanisms end up in the same state.
            base.setGazeControlsEnabled(enabled);
            gazeFixationControlManager.Enabled = enabled;
        }

        private void FixationButtonsVideoForm_FormClosed(object sender, FormClosedEventArgs e) {
            // Stops fixation handling once the form closes, so no callbacks act on its buttons.
            gazeFixationControlManager.Enabled = false;
        }
    }
}
