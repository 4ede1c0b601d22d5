/*
 * A video form whose seven large buttons (rewind, fast-forward, volume down/up, play/pause,
 * brightness down/up) can be pressed by mouse click or by gaze dwell through the base class's
 * gazeDwellTimeControlsManager. The constructor applies the display options: hidden brightness
 * buttons, buttons-above-video layout and colour icons. It then records the window size, which
 * OnLoad hands to ControlsRescalingHelper.FitFormToScreen. OnShown registers each button as a
 * dwell region. The region's callbacks run the same click handler and swap the button image
 * between the normal or COLOR icon and a DARK icon as dwell progress passes a threshold. For the
 * first timer interval after construction, Paint outlines the regions with a dashed pen, and the
 * timer's Refresh repaints the form so the outlines disappear.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrivaRix.Geometry.WindowsForms;
using BrivaRix.Eyetracking.GazeTextEntry;

namespace BrivaRix.Eyetracking.YouTube
{
    public partial class DwellTimeButtonsVideoForm : EyetrackerVideoForm
    {
        /// <summary>
        /// Set by the field initializer before the constructor body runs, so it marks creation
        /// time; Paint measures the outline-drawing window from here.
        /// </summary>
        private DateTime startTime = DateTime.Now;

        /// <summary>
        /// Window size after all constructor adjustments, kept for FitFormToScreen in OnLoad.
        /// </summary>
        Size oryginalSize;
        /// <summary>
        /// Read by SwapWebBrowserWithButtons and initGazeDwellTimeControlsManager, so it must be
        /// assigned before either runs.
        /// </summary>
        bool brightnessControlButtonsVisible;
        bool buttonsOnTop;
        bool colorIcons;

        public DwellTimeButtonsVideoForm(
            string videoId,
            IEyetracker et, GazeSmoothingFilter filter, TimeSpan dwellTime, TimeSpan activationTime, TimeSpan moviesDwellTime, BrivaRix.Eyetracking.EyeSide eyeSide,
            bool gazeCursorVisible, UIColorScheme colorScheme, bool brightnessControlButtonsVisible, bool searchButtonVisible, int initialSoundVolume,
            bool enableKeyboardControl, GazeTextEntrySettings gazeTextEntrySettings, GazeTextEditorSettings gazeTextEditorSettings,
            bool buttonsOnTop, bool colorIcons,
            MovEyeExperimentSettings experimentSettings)
            : base(videoId, et, filter, dwellTime, activationTime, moviesDwellTime, eyeSide, gazeCursorVisible, searchButtonVisible, initialSoundVolume, enableKeyboardControl, gazeTextEntrySettings, gazeTextEditorSettings, experimentSettings)
        {
            // Must come first: every following step reads or changes the designer-created buttons.
            InitializeComponent();

            this.ApplyColorScheme(colorScheme);

            this.brightnessControlButtonsVisible = brightnessControlButtonsVisible;
            if (!this.brightnessControlButtonsVisible)
            {
                this.btnBrightnessDown.Enabled = false;
                this.btnBrightnessUp.Enabled = false;
                this.btnBrightnessDown.Visible = false;
                this.btnBrightnessUp.Visible = false;

                // With the designer bounds, brightness-down has Bottom 687 + 70 = 757 and
                // volume-down has Top 593, so volume-down grows to 164 px tall and fills both
                // rows. The hidden brightness buttons still report their bounds, which is what
                // makes this arithmetic work.
                this.btnVolumeDown.Height = btnBrightnessDown.Bottom - this.btnVolumeDown.Top;
                this.btnVolumeUp.Height = btnBrightnessUp.Bottom - this.btnVolumeUp.Top;
            }

            this.buttonsOnTop = buttonsOnTop;
            // Runs after the brightness flag and button heights are set, because the swap places
            // the volume buttons according to that flag.
            if (buttonsOnTop)
            {
                this.SwapWebBrowserWithButtons();
            }

            this.colorIcons = colorIcons;
            // Only the starting images change here; the dwell callbacks pick COLOR or plain icons
            // from the same flag when they restore an image.
            if (colorIcons)
            {
                this.btnRewind.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.doublerewindCOLOR;
                this.btnFastForward.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.doublefastforwardCOLOR;
                this.btnVolumeDown.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.volumedownCOLOR;
                this.btnVolumeUp.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.volumeupCOLOR;
                this.btnPlayPause.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.playpause3COLOR;
                this.btnBrightnessDown.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.brightnessdownCOLOR;
                this.btnBrightnessUp.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.brightnessupCOLOR;
            }

            // Taken after the designer layout and constructor changes; Size is the whole window,
            // not only ClientSize (1369 x 772).
            this.oryginalSize = this.Size;
        }

        private void SwapWebBrowserWithButtons()
        {
            // Fixed coordinates that mirror the designer layout: the video moves below the
            // buttons, and title and progress go to the bottom. Play/pause and brightness take the
            // outer row at 12, and rewind, fast-forward and volume take the row at 106; volume buttons
            // stretched over the hidden brightness row start at 12.
            this.webBrowser.Location = new Point(12, 195);

            this.lbVideoTitle.Location = new Point(12, 725);
            this.lbProgressBarContent.Location = new Point(12, 725);
            this.progressBar.Location = new Point(124, 725);


            // X positions stay as the designer set them; only the rows move.
            this.btnPlayPause.Location = new Point(this.btnPlayPause.Location.X, 12);

            this.btnBrightnessUp.Location = new Point(this.btnBrightnessUp.Location.X, 12);
            this.btnBrightnessDown.Location = new Point(this.btnBrightnessDown.Location.X, 12);

            this.btnRewind.Location = new Point(this.btnRewind.Location.X, 106);
            this.btnFastForward.Location = new Point(this.btnFastForward.Location.X, 106);

            // When brightness is hidden, the volume buttons are 164 px tall, so starting at 12
            // they end at 176, the same bottom edge as the 106 row (106 + 70).
            this.btnVolumeDown.Location = new Point(this.btnVolumeDown.Location.X, this.brightnessControlButtonsVisible ? 106 : 12);
            this.btnVolumeUp.Location = new Point(this.btnVolumeUp.Location.X, this.brightnessControlButtonsVisible ? 106 : 12);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Receives the size recorded in the constructor rather than the current size.
            ControlsRescalingHelper.FitFormToScreen(this, this.oryginalSize);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Registration happens after OnLoad has run FitFormToScreen, so the button bounds read
            // when building the regions come from the layout at that point. Until this runs,
            // Paint's null check on the manager guards against drawing.
            this.initGazeDwellTimeControlsManager();
        }

        private void btnRewind_Click(object sender, EventArgs e)
        {
            // Click and dwell both end here, because the dwell callbacks call these handlers
            // directly; each passes 10 to the base class's rewind or fastforward.
            rewind(10);
        }

        private void btnFastForward_Click(object sender, EventArgs e)
        {
            fastforward(10);
        }

        private void btnVolumeDown_Click(object sender, EventArgs e)
        {
            volumeDown();
        }

        private void btnVolumeUp_Click(object sender, EventArgs e)
        {
            volumeUp();
        }

        private void btnPlayPause_Click(object sender, EventArgs e)
        {
            playPause();
        }

        private void btnBrightnessDown_Click(object sender, EventArgs e)
        {
            brightnessDown();
        }

        private void btnBrightnessUp_Click(object sender, EventArgs e)
        {
            brightnessUp();
        }

        private void initGazeDwellTimeControlsManager()
        {
            // Only play/pause gets an explicit, enlarged region. With the designer bounds (12,
            // 687, 447 x 70), it becomes Left 12 − 894 = −882, width 1341, so its right edge stays
            // at 459. The height is 700: downward from Top 687 normally, or from Top 12 − 630 =
            // −618 when buttons are on top, ending at the button's bottom edge 82.
            Rectangle playPauseRect = this.btnPlayPause.Bounds;
            playPauseRect = new Rectangle(playPauseRect.Left - 2 * playPauseRect.Width,
                playPauseRect.Top - (this.buttonsOnTop ? 9 * playPauseRect.Height : 0), 3 * playPauseRect.Width, 10 * playPauseRect.Height);

            // When a progress callback reports e.Percent above 0.66, the button shows its DARK
            // icon. The reset callback later restores the normal or COLOR icon.
            var darkIconThreshold = 0.66;

            // The arguments, in order: the button, an explicit region (null here, unlike
            // play/pause), a flag (true here, false for play/pause), a callback that runs the
            // click handler, an unused slot, a callback that restores the icon, and a callback
            // that darkens it past the threshold.
            this.gazeDwellTimeControlsManager.AddRegion(this.btnRewind,
                null,
                true,
                (regionId, e) => { this.btnRewind_Click(e.Control, EventArgs.Empty); },
                null,
                (regionId, e) =>
                {
                    this.btnRewind.Image = this.colorIcons ? BrivaRix.Eyetracking.YouTube.Properties.Resources.doublerewindCOLOR : BrivaRix.Eyetracking.YouTube.Properties.Resources.doublerewind;
                },
            (regionId, e) =>
                {
                    if (e.Percent > darkIconThreshold)
                    {
                        this.btnRewind.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.doublerewindDARK;
                    }
                });

            this.gazeDwellTimeControlsManager.AddRegion(this.btnFastForward,
                null,
                true,
                (regionId, e) => { this.btnFastForward_Click(e.Control, EventArgs.Empty); },
                null,
                (regionId, e) =>
                {
                    this.btnFastForward.Image = this.colorIcons ? BrivaRix.Eyetracking.YouTube.Properties.Resources.doublefastforwardCOLOR : BrivaRix.Eyetracking.YouTube.Properties.Resources.doublefastforward;
                },
                (regionId, e) =>
                {
                    if (e.Percent > darkIconThreshold)
                    {
                        this.btnFastForward.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.doublefastforwardDARK;
                    }
                });

            this.gazeDwellTimeControlsManager.AddRegion(this.btnVolumeDown,
                null,
                true,
                (regionId, e) => { this.btnVolumeDown_Click(e.Control, EventArgs.Empty); },
                null,
                (regionId, e) =>
                {
                    this.btnVolumeDown.Image = this.colorIcons ? BrivaRix.Eyetracking.YouTube.Properties.Resources.volumedownCOLOR : BrivaRix.Eyetracking.YouTube.Properties.Resources.volumedown;
                },
                (regionId, e) =>
                {
                    if (e.Percent > darkIconThreshold)
                    {
                        this.btnVolumeDown.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.volumedownDARK;
                    }
                });

            this.gazeDwellTimeControlsManager.AddRegion(this.btnVolumeUp,
                null,
                true,
                (regionId, e) => { this.btnVolumeUp_Click(e.Control, EventArgs.Empty); },
                null,
                (regionId, e) =>
                {
                    this.btnVolumeUp.Image = this.colorIcons ? BrivaRix.Eyetracking.YouTube.Properties.Resources.volumeupCOLOR : BrivaRix.Eyetracking.YouTube.Properties.Resources.volumeup;
                },
                (regionId, e) =>
                {
                    if (e.Percent > darkIconThreshold)
                    {
                        this.btnVolumeUp.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.volumeupDARK;
                    }
                });

            this.gazeDwellTimeControlsManager.AddRegion(this.btnPlayPause,
                playPauseRect.ToBrivaRixRectangle(),
                false,
                (regionId, e) => { this.btnPlayPause_Click(e.Control, EventArgs.Empty); },
                null,
                (regionId, e) =>
                {
                    this.btnPlayPause.Image = this.colorIcons ? BrivaRix.Eyetracking.YouTube.Properties.Resources.playpause3COLOR : BrivaRix.Eyetracking.YouTube.Properties.Resources.playpause3;
                },
                (regionId, e) =>
                {
                    if (e.Percent > darkIconThreshold)
                    {
                        this.btnPlayPause.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.playpause3DARK;
                    }
                });

            // The brightness regions are registered only when the base brightness object reports
            // support and the buttons were not hidden by the constructor option.
            if (brightness.SupportForBrightnessControl && brightnessControlButtonsVisible)
            {
                this.gazeDwellTimeControlsManager.AddRegion(this.btnBrightnessDown,
                    null,
                    true,
                    (regionId, e) => { this.btnBrightnessDown_Click(e.Control, EventArgs.Empty); },
                    null,
                    (regionId, e) =>
                    {
                        this.btnBrightnessDown.Image = this.colorIcons ? BrivaRix.Eyetracking.YouTube.Properties.Resources.brightnessdownCOLOR : BrivaRix.Eyetracking.YouTube.Properties.Resources.brightnessdown;
                    },
                    (regionId, e) =>
                    {
                        if (e.Percent > darkIconThreshold)
                        {
                            this.btnBrightnessDown.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.brightnessdownDARK;
                        }
                    });

                this.gazeDwellTimeControlsManager.AddRegion(this.btnBrightnessUp,
                    null,
                    true,
                    (regionId, e) => { this.btnBrightnessUp_Click(e.Control, EventArgs.Empty); },
                    null,
                    (regionId, e) =>
                    {
                        this.btnBrightnessUp.Image = this.colorIcons ? BrivaRix.Eyetracking.YouTube.Properties.Resources.brightnessupCOLOR : BrivaRix.Eyetracking.YouTube.Properties.Resources.brightnessup;
                    },
                    (regionId, e) =>
                    {
                        if (e.Percent > darkIconThreshold)
                        {
                            this.btnBrightnessUp.Image = BrivaRix.Eyetracking.YouTube.Properties.Resources.brightnessupDARK;
                        }
                    });
            }
            else
            {
                // Covers buttons that are visible but unsupported: they stay on screen but are
                // disabled and get no dwell region.
                this.btnBrightnessDown.Enabled = false;
                this.btnBrightnessUp.Enabled = false;
            }
        }

        private void DwellTimeButtonsVideoForm_Paint(object sender, PaintEventArgs e)
        {
            // Paint can run before OnShown creates the manager; without this check the region
            // drawing would be attempted with no manager.
            if (this.gazeDwellTimeControlsManager == null)
            {
                return;
            }

            // Outlines are drawn only while less than the timer Interval (30000 ms) has passed
            // since startTime. Paints after that leave the regions unmarked.
            if (DateTime.Now - startTime < TimeSpan.FromMilliseconds(timerWyłączającyRamki.Interval))
            {
                // A new pen is created and disposed on each paint that draws outlines.
                var pen = new Pen(Color.BlueViolet, 2);
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                base.gazeDwellTimeControlsManager.DrawRegions(e.Graphics, pen, false, null);
                pen.Dispose();
            }
        }

        /// <summary>
        /// The timer starts in InitializeComponent, just after startTime is set. Its first tick
        /// therefore comes about 30 s later, and Refresh forces a repaint in which the time check
        /// fails, erasing the outlines. Later ticks every 30 s only repaint.
        /// </summary>
        private void timerWyłączającyRamki_Tick(object sender, EventArgs e)
        {
            this.Refresh();
        }
    }
}
