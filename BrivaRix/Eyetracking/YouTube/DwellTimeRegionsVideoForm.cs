/*
 * Plays a video in a form where volume, brightness, rewind and fast-forward are driven by six
 * large gaze regions laid around the window edges, hosted either by the inherited dwell-time
 * manager or by an enter-and-leave manager depending on the chosen mode. Construction picks the
 * layout and icon set, OnLoad fits the form to the screen, and OnShown computes the rectangles
 * from the form's bounds and registers them in a suspended state. A separate play/pause region
 * runs the same handler as the button: it toggles playback, turns the six regions on and the
 * related-video and search regions off, or the reverse. Paint draws region outlines and mode icons
 * only while the regions are on, and a designer timer forces a repaint every 30 seconds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BrivaRix.Eyetracking;
using BrivaRix.Eyetracking.YouTube.Properties;
using BrivaRix.Geometry.WindowsForms;
using BrivaRix.Eyetracking.GazeTextEntry;

namespace BrivaRix.Eyetracking.YouTube
{
    public partial class DwellTimeRegionsVideoForm : EyetrackerVideoForm
    {
        // oryginalny rozmiar okienka dziedziczącego
        Size oryginalSize;

        /// <summary>
        /// NotApplicable is refused by the constructor; the other two values choose which manager
        /// hosts the six side regions, while the play/pause region always goes to the dwell-time
        /// manager.
        /// </summary>
        public enum RegionsControlMode { NotApplicable, DwellTime, EnterAndLeave }

        RegionsControlMode regionsControlMode;
        /// <summary>
        /// Created in every mode, because Paint, setGazeControlsEnabled and FormClosed use it
        /// without a mode check; in DwellTime mode this form adds no regions to it.
        /// </summary>
        GazeEnterAndLeaveControlManager gazeEnterAndLeaveControlManager;

        /// <summary>
        /// buttonsOnTop picks the swapped layout and the play/pause region's vertical placement;
        /// colorIcons picks COLOR icon variants, though the dwell-time handlers for the six regions
        /// use only the plain and DARK icons.
        /// </summary>
        bool buttonsOnTop, colorIcons;
        bool gazeControlEnabled;
        /// <summary>
        /// Ids returned by AddRegion in the order volume up, volume down, brightness up, brightness
        /// down, rewind, fast forward; they stay zero until OnShown fills them, and
        /// GazeControlEnabled suspends or resumes exactly these six.
        /// </summary>
        int[] regionsId = new int[6];

        /// <summary>
        /// Set once in initGazeControlsManager and read again by Paint to place the mode icons;
        /// they are not recomputed if the form later moves or resizes.
        /// </summary>
        Rectangle regionVolumeUp;
        Rectangle regionVolumeDown;
        Rectangle regionBrightnessUp;
        Rectangle regionBrightnessDown;
        Rectangle regionRewind;
        Rectangle regionFastForward;
        Rectangle regionPlayPause;

        DateTime startTime = DateTime.Now;

        public DwellTimeRegionsVideoForm(string videoId,
                                         IEyetracker et,
                                         GazeSmoothingFilter filter,
                                         RegionsControlMode regionsControlMode,
                                         TimeSpan dwellTime,
                                         TimeSpan activationTime,
                                         TimeSpan moviesDwellTime,
                                         GazeEnterAndLeaveSettings enterAndLeaveSettings,
                                         EyeSide eyeSide,
                                         bool gazeCursorVisible,
                                         UIColorScheme colorScheme,
                                         bool searchButtonVisible,
                                         int initialSoundVolume,
                                         bool enableKeyboardControl,
                                         GazeTextEntrySettings gazeTextEntrySettings,
                                         GazeTextEditorSettings gazeTextEditorSettings,
                                         bool buttonsOnTop,
                                         bool colorIcons,
                                         MovEyeExperimentSettings experimentSettings)
            : base(videoId, et, filter, dwellTime, activationTime, moviesDwellTime, eyeSide, gazeCursorVisible, searchButtonVisible, initialSoundVolume, enableKeyboardControl, gazeTextEntrySettings, gazeTextEditorSettings, experimentSettings)
        {
            // Designer controls are created first so the layout swap and the image change below
            // have buttons to act on.
            InitializeComponent();

            gazeEnterAndLeaveControlManager = new GazeEnterAndLeaveControlManager(et, filter, eyeSide, TimeSpan.FromSeconds(5), enterAndLeaveSettings);

            this.regionsControlMode = regionsControlMode;

            // Only DwellTime and EnterAndLeave get past this point; any other value aborts
            // construction with a plain Exception.
            if (this.regionsControlMode == RegionsControlMode.NotApplicable)
                throw new Exception("Incorrect mode of regions' control");

            ApplyColorScheme(colorScheme);
            
            this.buttonsOnTop = buttonsOnTop;
            if (buttonsOnTop)
                SwapWebBrowserWithButtons();

            this.colorIcons = colorIcons;
            if (colorIcons)
                btnPlayPause.Image = Resources.playpause3COLOR;

            // Captured at the end of construction, before OnLoad rescales the form, so
            // FitFormToScreen receives the designer outer size (the 1369 by 772 client area plus
            // borders) as its reference.
            oryginalSize = Size;
        }

        /// <summary>
        /// Moves the browser down to y 195 and the title, volume label and progress bar to y 725,
        /// and lifts the two gaze buttons to y 12 and 84 with their X unchanged;
        /// initGazeControlsManager places the play/pause region differently for this layout through
        /// buttonsOnTop.
        /// </summary>
        private void SwapWebBrowserWithButtons()
        {
            webBrowser.Location = new Point(12, 195);
            lbVideoTitle.Location = new Point(12, 725);
            lbProgressBarContent.Location = new Point(12, 725);
            progressBar.Location = new Point(124, 725);
            
            btnFeedback.Location = new Point(btnFeedback.Location.X, 12);
            btnPlayPause.Location = new Point(btnPlayPause.Location.X, 84);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs before OnShown, so the regions built there use the fitted Width, Height and
            // position.
            ControlsRescalingHelper.FitFormToScreen(this, oryginalSize);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Regions are built only at this point because they derive from Left, Top, Bottom,
            // Width and Height, which reflect the OnLoad fit by now.
            initGazeControlsManager();
        }

        /// <summary>
        /// Setting it records the flag and suspends or resumes each of the six ids in whichever
        /// manager matches the mode; there is no change check, so assigning the same value repeats
        /// the calls.
        /// </summary>
        private bool GazeControlEnabled
        {
            get { return gazeControlEnabled; }
            set
            {
                gazeControlEnabled = value;

                foreach (int r in regionsId)
                {
                    if (regionsControlMode == RegionsControlMode.DwellTime)
                    {
                        if (gazeControlEnabled == false)
                            gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(r);
                        else
                            gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(r);
                    }

                    if (regionsControlMode == RegionsControlMode.EnterAndLeave)
                    {
                        if (gazeControlEnabled == false)
                            gazeEnterAndLeaveControlManager.SuspendRegionGazeInteraction(r);
                        else
                            gazeEnterAndLeaveControlManager.ResumeRegionGazeInteraction(r);
                    }
                }
            }
        }

        private void initGazeControlsManager()
        {
            // For a 1400 by 800 form at Left 0, Top 0: widthOfBrightness = 41*1400/100 = 574,
            // heightOfVolume = 55*800/100 = 440, leftOfVolume = 630; volume up is 1148 by 440
            // starting at y -293, so only its lower 147 pixels overlap the window, and brightness
            // up starts at x -382 (2*574/3 truncated), leaving 192 pixels inside.
            int widthOfBrightness = (41* (this.Width))/ 100;
            int heightOfVolume = (55 * (this.Height)) / 100;
            int leftOfVolume = this.Left + (45 * this.Width) / 100;
            regionVolumeUp = new Rectangle(leftOfVolume, Top - (heightOfVolume * 2) / 3, widthOfBrightness * 2, heightOfVolume);
            // The down regions start a third of heightOfVolume above Bottom, 146 pixels in the
            // example, and extend well past it.
            regionVolumeDown = new Rectangle(leftOfVolume, Bottom - heightOfVolume / 3, widthOfBrightness * 2  , heightOfVolume);
            regionBrightnessUp = new Rectangle(Left - ((2 * widthOfBrightness) / 3), Top - (2 * heightOfVolume) / 3, widthOfBrightness, heightOfVolume);
            regionBrightnessDown = new Rectangle(Left - (2 * widthOfBrightness)/3, Bottom - heightOfVolume / 3, widthOfBrightness, heightOfVolume);
            // Rewind starts half of heightOfVolume below Top and is 2*heightOfVolume/3 tall, 220
            // and 293 in the example.
            regionRewind = new Rectangle(Left - ((2 * widthOfBrightness) / 3), Top + heightOfVolume / 2, widthOfBrightness, 2 * heightOfVolume / 3);
            // Fast forward starts 30 pixels past the browser's right edge and reuses the
            // brightness width and rewind height.
            regionFastForward = new Rectangle(webBrowser.Right + 30, Top + heightOfVolume / 2, widthOfBrightness, 2 * heightOfVolume / 3);
            // With designer sizes (button 361 by 79 at x 223) the region is 421 wide and 237 tall
            // from x 193; below the video it begins 30 pixels above btnFeedback at y 576, and on
            // top it ends 30 pixels below btnPlayPause, so with btnPlayPause at y 84 it spans y
            // -44 to 193.
            regionPlayPause = new Rectangle(btnFeedback.Location.X - 30, !buttonsOnTop ? btnFeedback.Location.Y - 30 :
                btnPlayPause.Bottom + 30 - btnPlayPause.Height * 3, btnFeedback.Width + 60, btnPlayPause.Height * 3);

            // A handler given a Percent switches to the DARK icon only once Percent exceeds 0.66;
            // at 0.66 or below the plain icon stays.
            double darkIconPercentThreshold = 0.66;
            Func<double, bool> darkIconCondition = (percent) => { return percent > darkIconPercentThreshold; };

            // Each dwell-time region gets a first handler that runs the command, a third that
            // shows the plain icon on btnFeedback, and a fourth that darkens it past the
            // threshold.
            if (regionsControlMode == RegionsControlMode.DwellTime)
            {
                regionsId[0] = gazeDwellTimeControlsManager.AddRegion(regionVolumeUp.ToBrivaRixRectangle(), true,
                    (regionId, e) => { volumeUp(); }, null,
                    (sender, e) => { btnFeedback.Image = Properties.Resources.volumeup; },
                    (sender, e) => { if (darkIconCondition(e.Percent)) btnFeedback.Image = Properties.Resources.volumeupDARK; });

                regionsId[1] = gazeDwellTimeControlsManager.AddRegion(regionVolumeDown.ToBrivaRixRectangle(), true,
                    (regionId, e) => { volumeDown(); }, null,
                    (sender, e) => { btnFeedback.Image = Properties.Resources.volumedown; },
                    (sender, e) => { if (darkIconCondition(e.Percent)) btnFeedback.Image = Properties.Resources.volumedownDARK; });

                regionsId[2] = gazeDwellTimeControlsManager.AddRegion(regionBrightnessUp.ToBrivaRixRectangle(), true,
                    (regionId, e) => { brightnessUp(); }, null,
                    (sender, e) => { btnFeedback.Image = Properties.Resources.brightnessup; },
                    (sender, e) => { if (darkIconCondition(e.Percent)) btnFeedback.Image = Properties.Resources.brightnessupDARK; });

                regionsId[3] = gazeDwellTimeControlsManager.AddRegion(regionBrightnessDown.ToBrivaRixRectangle(), true,
                    (regionId, e) => { brightnessDown(); }, null,
                    (sender, e) => { btnFeedback.Image = Properties.Resources.brightnessdown; },
                    (sender, e) => { if (darkIconCondition(e.Percent)) btnFeedback.Image = Properties.Resources.brightnessdownDARK; });

                regionsId[4] = gazeDwellTimeControlsManager.AddRegion(regionRewind.ToBrivaRixRectangle(), true,
                    (regionId, e) => { rewind(10); }, null,
                    (sender, e) => { btnFeedback.Image = Properties.Resources.doublerewind; },
                    (sender, e) => { if (darkIconCondition(e.Percent)) btnFeedback.Image = Properties.Resources.doublerewindDARK; });

                regionsId[5] = gazeDwellTimeControlsManager.AddRegion(regionFastForward.ToBrivaRixRectangle(), true,
                    (regionId, e) => { fastforward(10); }, null,
                    (sender, e) => { btnFeedback.Image = Properties.Resources.doublefastforward; },
                    (sender, e) => { if (darkIconCondition(e.Percent)) btnFeedback.Image = Properties.Resources.doublefastforwardDARK; }
                );
            }

            // Enter-and-leave regions take a single handler that runs the command and then shows
            // the COLOR or plain icon on btnFeedback; there is no dark progress stage in this
            // mode.
            if (regionsControlMode == RegionsControlMode.EnterAndLeave)
            {
                regionsId[0] = gazeEnterAndLeaveControlManager.AddRegion(regionVolumeUp.ToBrivaRixRectangle(),
                    (regionId, e) =>
                    {
                        volumeUp();
                        btnFeedback.Image = colorIcons ? Resources.volumeupCOLOR : Properties.Resources.volumeup;
                    }
                );

                regionsId[1] = gazeEnterAndLeaveControlManager.AddRegion(regionVolumeDown.ToBrivaRixRectangle(),
                    (regionId, e) =>
                    {
                        volumeDown();
                        btnFeedback.Image = colorIcons ? Resources.volumedownCOLOR : Properties.Resources.volumedown;
                    }
                );

                regionsId[2] = gazeEnterAndLeaveControlManager.AddRegion(regionBrightnessUp.ToBrivaRixRectangle(),
                    (regionId, e) =>
                    {
                        brightnessUp();
                        btnFeedback.Image = colorIcons ? Resources.brightnessupCOLOR : Properties.Resources.brightnessup;
                    }
                );

                regionsId[3] = gazeEnterAndLeaveControlManager.AddRegion(regionBrightnessDown.ToBrivaRixRectangle(),
                    (regionId, e) =>
                    {
                        brightnessDown();
                        btnFeedback.Image = colorIcons ? Resources.brightnessdownCOLOR : Properties.Resources.brightnessdown;
                    }
                );

                regionsId[4] = gazeEnterAndLeaveControlManager.AddRegion(regionRewind.ToBrivaRixRectangle(),
                    (regionId, e) =>
                    {
                        rewind(10);
                        btnFeedback.Image = colorIcons ? Resources.doublerewindCOLOR : Properties.Resources.doublerewind;
                    }
                );

                regionsId[5] = gazeEnterAndLeaveControlManager.AddRegion(regionFastForward.ToBrivaRixRectangle(),
                    (regionId, e) =>
                    {
                        fastforward(10);
                        btnFeedback.Image = colorIcons ? Resources.doublefastforwardCOLOR : Properties.Resources.doublefastforward;
                    }
                );
            }

            // Registered with the dwell-time manager in either mode and bound to btnPlayPause; its
            // first handler calls the same click handler as a mouse click, and its id is not kept,
            // so GazeControlEnabled never suspends it.
            gazeDwellTimeControlsManager.AddRegion(btnPlayPause, regionPlayPause.ToBrivaRixRectangle(), false,
                    (regionId, e) => { btnPlayPause_Click(this, EventArgs.Empty); }, null,
                    (regionId, e) => {
                    btnPlayPause.Image = colorIcons ? Resources.playpause3COLOR: Properties.Resources.playpause3;
                    btnFeedback.Image = colorIcons ? Resources.playpauseCOLOR : Properties.Resources.playpause;
                    },
                    (regionId, e) => {
                        // Both tests compare against the same 0.66 threshold; past it the button
                        // shows playpause3DARK while btnFeedback shows the playpause icon.
                        if (darkIconCondition(e.Percent)) btnPlayPause.Image = Properties.Resources.playpause3DARK;
                        if (e.Percent > darkIconPercentThreshold) btnFeedback.Image = colorIcons ? Resources.playpauseCOLOR : Properties.Resources.playpause;
                    });

            // Starting with the six regions suspended means that, of the regions added here, only
            // play/pause responds to gaze until it is first triggered.
            GazeControlEnabled = false; // blokowanie innych kontrolek
        }

        private void DwellTimeButtonsVideoForm_Paint(object sender, PaintEventArgs e)
        {
            // The null check guards paints that arrive while the inherited manager is null;
            // outlines and icons are drawn only while the six regions are enabled, so a repaint
            // after disabling clears them.
            if (gazeDwellTimeControlsManager != null)
                if (GazeControlEnabled)
                {
                    // draw current images to indicate the mode of regions' operation
                    var graphics = e.Graphics;
                    var bitmap = colorIcons ? Resources.brightnessdownCOLOR : Properties.Resources.brightnessdown;
                    // Icons are anchored to the stored rectangles: brightness down flush with its
                    // region's right edge, and volume down, fast forward and volume up all at
                    // regionFastForward.X less a third of their width, at the heights of volume
                    // down, fast forward, and brightness up's bottom minus one and a half icon
                    // heights.
                    graphics.DrawImage(bitmap, regionBrightnessDown.Right - bitmap.Width, regionBrightnessDown.Y);

                    bitmap = colorIcons ? Resources.volumedownCOLOR : Properties.Resources.volumedown;
                    graphics.DrawImage(bitmap, regionFastForward.X - bitmap.Width / 3, regionVolumeDown.Y);
                    bitmap = colorIcons ? Resources.doublefastforwardCOLOR : Properties.Resources.doublefastforward;
                    graphics.DrawImage(bitmap, regionFastForward.X - bitmap.Width / 3, regionFastForward.Y);
                    bitmap = colorIcons ? Resources.volumeupCOLOR : Properties.Resources.volumeup;
                    graphics.DrawImage(bitmap, regionFastForward.X - bitmap.Width / 3, regionBrightnessUp.Bottom - (3 * bitmap.Height) / 2);

                    var pen = new Pen(Color.BlueViolet, 2.0f);
                    pen.DashStyle = DashStyle.DashDotDot;
                    // Both managers are drawn regardless of mode with the same dashed pen, which
                    // is created per paint and disposed after both calls.
                    gazeDwellTimeControlsManager.DrawRegions(e.Graphics, pen, false);

                    gazeEnterAndLeaveControlManager.DrawRegions(e.Graphics, pen, false);
                    pen.Dispose();
                }
        }

        /// <summary>
        /// The designer enables this timer at start with a 30000 ms interval, so the form is
        /// repainted immediately every 30 seconds, redrawing or clearing the outlines.
        /// </summary>
        private void timerWyłączającyRamki_Tick(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Despite its name, true suspends the related-video arrows, panels and search button and
        /// false resumes them, so when called from btnPlayPause_Click these controls and the six
        /// gaze regions are never live together; panel 4 and search are touched only while their
        /// Enabled is true.
        /// </summary>
        private void changeRelatedVideoPanelVisibility(bool enabled)
        {
            if(enabled)
            {
                // disabling the user interface of the browser
                gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(btnRelatedVideoUp, true);
                gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(btnRelatedVideoDown, true);
                gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(relatedVideoPanel1, true);
                gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(relatedVideoPanel2, true);
                gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(relatedVideoPanel3, true);
                if(relatedVideoPanel4.Enabled)
                    gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(relatedVideoPanel4, true);
                if(btnSearch.Enabled)
                    gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(btnSearch, true);
            }
            else
            {
                // enabling the user interface of the browser
                gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(btnRelatedVideoUp, true);
                gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(btnRelatedVideoDown, true);
                gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(relatedVideoPanel1, true);
                gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(relatedVideoPanel2, true);
                gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(relatedVideoPanel3, true);
                if(relatedVideoPanel4.Enabled)
                    gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(relatedVideoPanel4, true);
                if(btnSearch.Enabled)
                    gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(btnSearch, true);
            }
        }

        private void btnPlayPause_Click(object sender, EventArgs e)
        {
            // An ended video is not toggled, but the region mode still flips, so after the end
            // each trigger only switches between gaze regions and browser controls.
            if (!isVideoEnded)
                playPause();
            GazeControlEnabled = !GazeControlEnabled;

            // Passing the new flag keeps the two sets opposite; Invalidate then repaints to show
            // or clear the outlines.
            changeRelatedVideoPanelVisibility(GazeControlEnabled);
            Invalidate();
        }

        private void btnFeedback_Click(object sender, EventArgs e)
        {
            // Flips only the six regions; unlike the play/pause path it neither touches the
            // browser controls nor invalidates, so outlines change at the next repaint, such as
            // the 30-second timer.
            GazeControlEnabled = !GazeControlEnabled;
        }

        protected override void setGazeControlsEnabled(bool enabled)
        {
            base.setGazeControlsEnabled(enabled);
            // The base switches only the inherited manager, so the enter-and-leave manager is
            // switched alongside it here.
            gazeEnterAndLeaveControlManager.Enabled = enabled;
        }

        private void DwellTimeRegionsVideoForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the enter-and-leave manager once the form has closed.
            gazeEnterAndLeaveControlManager.Enabled = false;
        }
    }
}
