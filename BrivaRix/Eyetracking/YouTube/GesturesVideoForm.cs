/*
 * Turns eye-tracker data into playback gestures on a video form. A background worker samples the
 * gaze point and each eye's detected state about every 100 ms and runs a small state machine on
 * them: enough left-eye blinks enter or leave GestPrawegoOka (rewind, fast-forward or seek),
 * enough right-eye blinks enter or leave GestLewegoOka (volume or brightness), and a long closure
 * of both eyes pauses until they open again. The worker shares aktualnyStanGestu and
 * gestureStartSample with the Paint handler, which places the circular gesture cursor at the start
 * point, and updates the icons through changeGesturesImages. Closing is two-step: FormClosing
 * stops the worker and cancels, and the worker's completion closes the form again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.YouTube
{
    public partial class GesturesVideoForm : EyetrackerVideoForm
    {
        /// <summary>
        /// States held in aktualnyStanGestu. Pauza is set only by a long closure of both eyes, and
        /// the two gesture states are entered from Brak and left back to Brak only by blink counts.
        /// </summary>
        private enum StanGestu
        {
            Brak, GestPrawegoOka, GestLewegoOka, Pauza
        }
        /// <summary>
        /// Selects which picture box changeGesturesImages refreshes; the level argument is used
        /// only for Rewind and FastForward.
        /// </summary>
        private enum ImageType
        {
            LeftEye, RightEye, Volume, Brightness, Rewind, FastForward
        }
        /// <summary>
        /// Design-size of the form, captured in the constructor and handed to
        /// ControlsRescalingHelper.FitFormToScreen in OnLoad.
        /// </summary>
        private Size oryginalSize;
        private GazeGestureSettings gazeGestureSettings;
        /// <summary>
        /// When true, the constructor has already moved the browser and the gesture icons through
        /// SwapWebBrowserWithButtons.
        /// </summary>
        private bool buttonsOnTop;

        /// <summary>
        /// Written by the worker thread and read by the Paint handler to decide whether the gesture
        /// cursor is shown.
        /// </summary>
        private StanGestu aktualnyStanGestu;

        /// <summary>
        /// State at the end of the previous worker iteration; a change from GestPrawegoOka to Brak
        /// between iterations is what triggers the rewind, fast-forward or seek.
        /// </summary>
        private StanGestu poprzedniStanGestu;

        /// <summary>
        /// Sample at which the current gesture or pause began; gesture levels and directions are
        /// computed from it against the current sample, and Paint centres the gesture cursor on its
        /// position.
        /// </summary>
        private GesturesEyeDataSample gestureStartSample;
        /// <summary>
        /// Last start sample that Paint has drawn; the cursor is moved only when gestureStartSample
        /// differs from it.
        /// </summary>
        private GesturesEyeDataSample previousGestureStartSample;
        /// <summary>
        /// Set by FormClosing so that the worker loop exits; the worker's completion handler then
        /// closes the form.
        /// </summary>
        private bool requestStopGestureAnalysisBackgroundWorker = false;

        /// <summary>
        /// Passes the playback and gaze settings to the base form, lays out the gesture controls
        /// and starts the gesture worker. It throws for the NotApplicable mode before the worker
        /// starts, since the worker's level branches treat every mode other than Default and
        /// FromDuration as FromPosition.
        /// </summary>
        public GesturesVideoForm(string videoId, IEyetracker et, GazeSmoothingFilter filter,
            TimeSpan dwellTime, TimeSpan activationTime, TimeSpan moviesDwellTime, EyeSide eyeSide, bool gazeCursorVisible,
            GazeGestureSettings gazeGestureSettings, UIColorScheme colorScheme, bool searchButtonVisible, int initialSoundVolume, bool enableKeyboardControl,
            BrivaRix.Eyetracking.GazeTextEntry.GazeTextEntrySettings gazeTextEntrySettings, BrivaRix.Eyetracking.GazeTextEntry.GazeTextEditorSettings gazeTextEditorSettings, bool buttonsOnTop, MovEyeExperimentSettings experimentSettings)
            : base(videoId, et, filter, dwellTime, activationTime, moviesDwellTime, eyeSide, gazeCursorVisible, searchButtonVisible, initialSoundVolume, enableKeyboardControl, gazeTextEntrySettings, gazeTextEditorSettings, experimentSettings)
        {
            // Must run first: SwapWebBrowserWithButtons and the worker both use the controls
            // created here.
            this.InitializeComponent();

            this.buttonsOnTop = buttonsOnTop;
            if (buttonsOnTop)
            {
                this.SwapWebBrowserWithButtons();
            }

            this.oryginalSize = this.Size; //replaced by the base.Onload, but needs here to ensure both forms are the same size
            this.ApplyColorScheme(colorScheme);
            this.gazeGestureSettings = gazeGestureSettings;
            if (gazeGestureSettings.Mode == GazeGestureSettings.LevelCalculatingMode.NotApplicable)
            {
                throw new Exception("Incorrect mode of level calculations");
            }
            // Started last, so the worker finds gazeGestureSettings already assigned; its first
            // step is the initial suppression sleep.
            this.gesturesAnalysisBackgroundWorker.RunWorkerAsync();
            
        }

        /// <summary>
        /// Puts the browser at the top and the title, progress label and progress bar at the
        /// bottom, then lifts all seven gesture icons by one common shift so they keep their
        /// relative layout above the browser.
        /// </summary>
        private void SwapWebBrowserWithButtons()
        {
            this.webBrowser.Location = new Point(12, 195);
            this.lbVideoTitle.Location = new Point(12, 725);
            this.lbProgressBarContent.Location = new Point(12 , 725);
            this.progressBar.Location = new Point(124, 725);

            // Example: if the progress bar's bottom is 745 and the browser's top is 195, the shift
            // is 745 - 195 + 10 = 560, so an icon at Top 672 moves to 112.
            int shift = this.progressBar.Bottom - this.webBrowser.Top + 10; //10 is 'a little offset'
            this.pbLeftEye.Top -= shift;
            this.pbRightEye.Top -= shift;
            this.pbSoundVolume.Top -= shift;
            this.pbRewind.Top -= shift;
            this.pbPlayPause.Top -= shift;
            this.pbFastForward.Top -= shift;
            this.pbBrightness.Top -= shift;
        }

        /// <summary>
        /// The base load runs first, and rescaling then uses the size captured in the constructor
        /// rather than the size at this point.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ControlsRescalingHelper.FitFormToScreen(this, this.oryginalSize);
        }

        /// <summary>
        /// Worker loop. It polls until the form is disposing or the stop flag is set, counts state
        /// changes of each eye, and drives aktualnyStanGestu. A change in either direction
        /// increments that eye's counter, so one full blink (close, then open) adds 2. The loop
        /// runs off the UI thread, so icon updates go through changeGesturesImages, which marshals
        /// itself.
        /// </summary>
        private void gesturesAnalysisBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // No gesture is analysed until this suppression time has passed after the worker
            // starts.
            System.Threading.Thread.Sleep(this.gazeGestureSettings.CharacteristicTimes.InitialGestureAnalysisSuppressionTime);

            DateTime currentTime = DateTime.Now;
            // Seed sample, so the first iteration compares eye states with the state at start
            // rather than with defaults; it is also the first gesture start point.
            GesturesEyeDataSample previousSample = new GesturesEyeDataSample() { 
                PositionF = this.gazePositionGeometry,
                Time = currentTime,
                LeftEyeClosed= this.leftEyeClosed,
                RightEyeClosed = this.rightEyeClosed};

            this.gestureStartSample = previousSample;
            // poprzedniPoziom and poprzedniGestDirection carry the last computed level and
            // direction across iterations: the jump is performed from them once the gesture ends,
            // and volume or brightness steps fire only when the level rises above them.
            double poprzedniPoziom = 0;
            // Time of each eye's last state change, used for the counter expiry and for the pause
            // delay. Starting them at now means a pause needs PauseDelay to pass after the worker
            // starts.
            DateTime blinkingRightEyeTimestamp = DateTime.Now;
            DateTime blinkingLeftEyeTimestamp = DateTime.Now;

            int blinkingRightEyeCounter = 0;
            int blinkingLeftEyeCounter = 0;
            bool? poprzedniGestDirection = null;

            // Ends when the form is disposing or when FormClosing has set the stop flag.
            while (!this.Disposing)
            {
                if (this.requestStopGestureAnalysisBackgroundWorker == true)
                    break;

                currentTime = DateTime.Now;
                GesturesEyeDataSample currentSample = new GesturesEyeDataSample() {
                    PositionF = this.gazePositionGeometry,
                    Time = currentTime,
                    LeftEyeClosed= this.leftEyeClosed,
                    RightEyeClosed = this.rightEyeClosed};

                // While the gaze keyboard is open the eyes serve the keyboard: no gesture is
                // analysed, and no blink counts towards one.
                if (this.gazeKeyboardOpen)
                {
                    previousSample = currentSample;
                    blinkingLeftEyeCounter = blinkingRightEyeCounter = 0;
                    System.Threading.Thread.Sleep(100);
                    continue;
                }

                // The debug label shows ticks, state, start point and gaze, and is set through
                // Invoke because it belongs to the UI thread.
                if(this.lbDebug.Visible)
                    this.lbDebug.Invoke(new Action(()=>this.lbDebug.Text = currentTime.Ticks.ToString() + ": " + this.aktualnyStanGestu.ToString()+", S=" + gestureStartSample.PositionF.ToPoint() + ", C=" + this.gazePositionGeometry.ToString()));

                bool eyeStateChanged = false;

                // Both closing and opening count as a change.
                if (currentSample.LeftEyeClosed != previousSample.LeftEyeClosed)
                {
                    eyeStateChanged = true;
                    blinkingLeftEyeTimestamp = currentTime;
                    blinkingLeftEyeCounter++;
                    this.changeGesturesImages(ImageType.LeftEye, 0);
                    
                }
                if (currentSample.RightEyeClosed != previousSample.RightEyeClosed)
                {
                    eyeStateChanged = true;
                    blinkingRightEyeTimestamp = currentTime;
                    blinkingRightEyeCounter++;
                    this.changeGesturesImages(ImageType.RightEye, 0);
                }

                // If an eye stays unchanged for longer than the threshold, for example 1 s, its
                // counter drops to 0, so each change in a blink sequence must follow the previous
                // one within that time.
                if (currentTime - blinkingLeftEyeTimestamp > this.gazeGestureSettings.Thresholds.BlinkingResetDurationThreshold)
                    blinkingLeftEyeCounter = 0;
                if (currentTime - blinkingRightEyeTimestamp > this.gazeGestureSettings.Thresholds.BlinkingResetDurationThreshold)
                    blinkingRightEyeCounter = 0;

                // Pause condition: both eyes closed and neither eye has changed for longer than
                // PauseDelay. pause() is called again on each iteration for as long as this holds.
                if (currentSample.BothEyesClosed &&
                    currentTime - blinkingLeftEyeTimestamp > this.gazeGestureSettings.CharacteristicTimes.PauseDelay && currentTime - blinkingRightEyeTimestamp > this.gazeGestureSettings.CharacteristicTimes.PauseDelay)
                {
                    //both eyes closed for a long time
                    this.aktualnyStanGestu = StanGestu.Pauza;
                    this.gestureStartSample = currentSample;
                    this.pause();
                }
                else
                {
                    // Playback resumes only from Pauza, and only on an iteration where some eye
                    // changed and both eyes are now open.
                    if (this.aktualnyStanGestu == StanGestu.Pauza && eyeStateChanged && currentSample.BothEyesOpended)
                    {
                        this.aktualnyStanGestu = StanGestu.Brak;
                        this.gestureStartSample = currentSample;
                        this.play();
                    }

                    // N blinks give 2N changes, so with NumberOfBlinksToBeginGestures = 2 it takes
                    // 4. From Brak this enters GestPrawegoOka and from GestPrawegoOka it returns
                    // to Brak; in Pauza or GestLewegoOka nothing happens and the counter keeps its
                    // value until it expires.
                    if (blinkingLeftEyeCounter >= this.gazeGestureSettings.Thresholds.NumberOfBlinksToBeginGestures * 2)
                    {
                        bool wykonanoZmiane = false;
                        switch (this.aktualnyStanGestu)
                        {
                            case StanGestu.Brak:
                                this.aktualnyStanGestu = StanGestu.GestPrawegoOka;
                                wykonanoZmiane = true;
                                break;
                            case StanGestu.GestPrawegoOka:
                                this.aktualnyStanGestu = StanGestu.Brak;
                                wykonanoZmiane = true;
                                break;
                        }
                        // Only when the state changed is the counter cleared and the start sample
                        // moved here, so the new gesture measures from the current gaze.
                        if (wykonanoZmiane)
                        {
                            blinkingLeftEyeCounter = 0;
                            this.gestureStartSample = currentSample;
                        }
                    }
                    // Right-eye counterpart for GestLewegoOka. Both branches can run in one
                    // iteration; if the left branch has just entered GestPrawegoOka, this switch
                    // finds no matching case.
                    if (blinkingRightEyeCounter >= this.gazeGestureSettings.Thresholds.NumberOfBlinksToBeginGestures * 2)
                    {
                        bool wykonanoZmiane = false;
                        switch (this.aktualnyStanGestu)
                        {
                            case StanGestu.Brak:
                                this.aktualnyStanGestu = StanGestu.GestLewegoOka;
                                wykonanoZmiane = true;
                                break;
                            case StanGestu.GestLewegoOka:
                                this.aktualnyStanGestu = StanGestu.Brak;
                                wykonanoZmiane = true;
                                break;
                        }
                        if (wykonanoZmiane)
                        {
                            blinkingRightEyeCounter = 0;
                            this.gestureStartSample = currentSample;
                        }
                    }
                    
                    // Suspension or resumption is reissued on each iteration outside a pause;
                    // relatedVideoPanel4 is included only while it is enabled.
                    if (this.aktualnyStanGestu == StanGestu.GestPrawegoOka || this.aktualnyStanGestu == StanGestu.GestLewegoOka)
                    {
                        //block all interactions with control elements so that blinking will not reveal hidden links and buttons on the web browser control
                        this.gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(this.btnRelatedVideoUp, false);
                        this.gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(this.btnRelatedVideoDown, false);
                        this.gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(this.relatedVideoPanel1, false);
                        this.gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(this.relatedVideoPanel2, false);
                        this.gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(this.relatedVideoPanel3, false);
                        if (this.relatedVideoPanel4.Enabled)
                            this.gazeDwellTimeControlsManager.SuspendRegionGazeInteraction(this.relatedVideoPanel4, false);
                    }
                    else
                    {
                        //resume stymulation of all interactions with control elements
                        this.gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(this.btnRelatedVideoUp, false);
                        this.gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(this.btnRelatedVideoDown, false);
                        this.gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(this.relatedVideoPanel1, false);
                        this.gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(this.relatedVideoPanel2, false);
                        this.gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(this.relatedVideoPanel3, false);
                        if (this.relatedVideoPanel4.Enabled)
                            this.gazeDwellTimeControlsManager.ResumeRegionGazeInteraction(this.relatedVideoPanel4, false);
                    }

                    // In Default or FromDuration mode, level and direction come from the start and
                    // current samples, and a Left direction selects the rewind icon while any
                    // other selects fast-forward. In the other mode the level is the gaze X as a
                    // percentage of the form width, e.g. X = 683 on a 1366-pixel form gives 50,
                    // shown on the progress bar.
                    if (this.aktualnyStanGestu == StanGestu.GestPrawegoOka)
                    {
                        if (this.gazeGestureSettings.Mode == GazeGestureSettings.LevelCalculatingMode.Default || this.gazeGestureSettings.Mode == GazeGestureSettings.LevelCalculatingMode.FromDuration)
                        {
                            int poziom = this.gazeGestureSettings.GetWindLevelFromEyeData(this.gestureStartSample, currentSample);
                            GazeGestureSettings.EyeTranslationDirection direction = this.gazeGestureSettings.GetDirectionFromEyeData(this.gestureStartSample, currentSample);
                            bool leftOrRight = direction == GazeGestureSettings.EyeTranslationDirection.Left;
                            if (poziom > 0)
                            {
                                Action metoda = new Action(() => this.changeGesturesImages(leftOrRight ? ImageType.Rewind : ImageType.FastForward, poziom));
                                // The icon is set through Invoke only when this code runs off the
                                // UI thread, and exceptions from Invoke are swallowed.
                                if (this.InvokeRequired) try { this.Invoke(metoda); } catch { }
                            }
                            poprzedniGestDirection = leftOrRight;
                            poprzedniPoziom = poziom;
                        }
                        else
                        {
                            int poziom = (int)(currentSample.PositionF.X * 100d / this.Width);
                            poprzedniPoziom = poziom;
                            poprzedniGestDirection = true;
                            this.ShowProgressBarAndLabel(100, poziom, "Time");
                        }
                    }
                    // Fires on the iteration in which a GestPrawegoOka gesture ends with a
                    // positive level. FromPosition seeks to that level; the other modes rewind
                    // when the last direction was Left and fast-forward otherwise, by ten times
                    // the level (level 3 passes 30). The icon then returns to level 0, and
                    // direction and level are cleared so the jump does not repeat.
                    if (this.aktualnyStanGestu == StanGestu.Brak && this.poprzedniStanGestu == StanGestu.GestPrawegoOka && poprzedniGestDirection != null && poprzedniPoziom > 0)
                    {
                        //wykonaj procedurę szybkiego przewijania
                        if (this.gazeGestureSettings.Mode == GazeGestureSettings.LevelCalculatingMode.FromPosition)
                        {
                            this.setPlaybackTime(poprzedniPoziom);
                        }
                        else
                        {
                            if (poprzedniGestDirection == true) this.rewind(poprzedniPoziom * 10);
                            else this.fastforward(poprzedniPoziom * 10);
                        }
                        
                        if (poprzedniGestDirection == true)
                            this.changeGesturesImages(ImageType.Rewind, 0);
                        else
                            this.changeGesturesImages(ImageType.FastForward, 0);

                        poprzedniGestDirection = null;
                        poprzedniPoziom = 0;
                    }

                    // Horizontal movement from the start point controls volume and vertical
                    // movement controls brightness. When the direction is none of these four, the
                    // level stays 0.
                    if (this.aktualnyStanGestu == StanGestu.GestLewegoOka)
                    {
                        GazeGestureSettings.EyeTranslationDirection direction = this.gazeGestureSettings.GetDirectionFromEyeData(this.gestureStartSample, currentSample);
                        int aktualnyPoziom = 0;
                        switch (direction)
                        {
                            case GazeGestureSettings.EyeTranslationDirection.Left:
                            case GazeGestureSettings.EyeTranslationDirection.Right:
                                aktualnyPoziom = this.gazeGestureSettings.GetSoundVolumeLevelFromEyeData(this.gestureStartSample, currentSample);
                                // The icon is refreshed from the player's current volume before
                                // the step below is applied.
                                if (aktualnyPoziom != poprzedniPoziom)
                                    this.changeGesturesImages(ImageType.Volume);
                                break;
                            case GazeGestureSettings.EyeTranslationDirection.Up:
                            case GazeGestureSettings.EyeTranslationDirection.Down:
                                aktualnyPoziom = this.gazeGestureSettings.GetBrightnessLevelFromEyeData(this.gestureStartSample, currentSample);
                                if (aktualnyPoziom != poprzedniPoziom)
                                    this.changeGesturesImages(ImageType.Brightness);
                                break;
                        }

                        // Stepwise mode: a step is taken only when the level rises above the
                        // previous iteration's level. Levels 1, 2, 2, 3 starting from 0 give three
                        // steps, and a falling level gives none.
                        if (this.gazeGestureSettings.Mode == GazeGestureSettings.LevelCalculatingMode.Default || this.gazeGestureSettings.Mode == GazeGestureSettings.LevelCalculatingMode.FromDuration)
                        {
                            switch (direction)
                            {
                                case GazeGestureSettings.EyeTranslationDirection.Left:
                                    if (aktualnyPoziom > poprzedniPoziom) this.volumeDown();
                                    break;
                                case GazeGestureSettings.EyeTranslationDirection.Right:
                                    if (aktualnyPoziom > poprzedniPoziom) this.volumeUp();
                                    break;
                                case GazeGestureSettings.EyeTranslationDirection.Up:
                                    if (aktualnyPoziom > poprzedniPoziom && this.brightness.SupportForBrightnessControl) this.brightnessUp();
                                    break;
                                case GazeGestureSettings.EyeTranslationDirection.Down:
                                    if (aktualnyPoziom > poprzedniPoziom && this.brightness.SupportForBrightnessControl) this.brightnessDown();
                                    break;
                            }
                        }
                        else
                        {
                            // Absolute mode: gaze X as a percentage of width sets the volume, e.g.
                            // X = 341 on width 1366 gives 24. Gaze Y scaled to the brightness
                            // level count sets the brightness, e.g. Y = 386 on height 772 with 4
                            // levels gives 2.
                            switch (direction)
                            {
                                case GazeGestureSettings.EyeTranslationDirection.Left:
                                case GazeGestureSettings.EyeTranslationDirection.Right:
                                    aktualnyPoziom = (int)(currentSample.PositionF.X * 100f / this.Width);
                                    this.setVolume(aktualnyPoziom);
                                    break;
                                case GazeGestureSettings.EyeTranslationDirection.Up:
                                case GazeGestureSettings.EyeTranslationDirection.Down:
                                    aktualnyPoziom = (int)(currentSample.PositionF.Y * brightness.GetLevelsCount() / this.Height);
                                    if (this.brightness.SupportForBrightnessControl)
                                    {
                                        this.setBrightnessLevel(aktualnyPoziom);
                                    }
                                    break;
                            }
                        }
                        // Kept for the next iteration's comparison.
                        poprzedniPoziom = aktualnyPoziom;
                    }
                }

                // Keeps polling at roughly ten samples a second; the sample and state are stored
                // after the sleep for the next comparison.
                System.Threading.Thread.Sleep(100);
                previousSample = currentSample;
                // Recorded last, so the end-of-gesture check above sees the state from the
                // previous iteration.
                this.poprzedniStanGestu = this.aktualnyStanGestu;
            }
        }

        /// <summary>
        /// Returns the closed-eye or open-eye icon for one eye's picture box.
        /// </summary>
        private Image getEyeImage(bool eyeClosed)
        {
            if (eyeClosed)
                return Properties.Resources.gestures_closeeye;
            else
                return Properties.Resources.gestures_openeye;
        }

        /// <summary>
        /// Maps levels 0–3 to volume icons; any other value, including a negative one, falls
        /// through to the level 3 icon.
        /// </summary>
        private Image getSoundVolumeImage(int number)
        {
            switch (number)
            {
                case 0:
                    return Properties.Resources.gestures_vl0;
                case 1:
                    return Properties.Resources.gestures_vl1;
                case 2:
                    return Properties.Resources.gestures_vl2;
                case 3:
                default:
                    return Properties.Resources.gestures_vl3;
            }
        }

        /// <summary>
        /// Brightness counterpart of getSoundVolumeImage, with the same fallback to the level 3
        /// icon.
        /// </summary>
        private Image getBrightnessImage(int number)
        {
            switch (number)
            {
                case 0:
                    return Properties.Resources.gestures_br0;
                case 1:
                    return Properties.Resources.gestures_br1;
                case 2:
                    return Properties.Resources.gestures_br2;
                case 3:
                default:
                    return Properties.Resources.gestures_br3;
            }
        }

        /// <summary>
        /// Level 0 is the idle rewind icon and 1–3 show the gesture level; any other value shows
        /// the level 3 icon.
        /// </summary>
        private Image getRewindImage(int number)
        {
            switch (number)
            {
                case 0:
                    return Properties.Resources.gestures_rw;
                case 1:
                    return Properties.Resources.gestures_rw1;
                case 2:
                    return Properties.Resources.gestures_rw2;
                case 3:
                default:
                    return Properties.Resources.gestures_rw3;
            }
        }

        /// <summary>
        /// Same mapping as getRewindImage, for the fast-forward icons.
        /// </summary>
        private Image getFastForwardImage(int number)
        {
            switch (number)
            {
                case 0:
                    return Properties.Resources.gestures_fw;
                case 1:
                    return Properties.Resources.gestures_fw1;
                case 2:
                    return Properties.Resources.gestures_fw2;
                case 3:
                default:
                    return Properties.Resources.gestures_fw3;
            }
        }

        /// <summary>
        /// An eye counts as closed whenever the eye tracker does not detect it, so a lost track
        /// reads as closed.
        /// </summary>
        private bool leftEyeClosed
        {
            get
            {
                return !this.et.LeftEyeDetected;
            }
        }

        /// <summary>
        /// Same rule for the right eye.
        /// </summary>
        private bool rightEyeClosed
        {
            get
            {
                return !this.et.RightEyeDetected;
            }
        }

        /// <summary>
        /// Refreshes one icon. Volume and brightness are divided by 25 and capped at 3, so 60 gives
        /// 2 and 100 gives 4, capped to 3; the level argument is ignored for them. Rewind and
        /// FastForward reset the opposite icon to 0, so only one direction shows a level.
        /// </summary>
        private void changeGesturesImages(ImageType imageType, int level = 0)
        {
            // Called from the gesture worker too; the pictures are set on the UI thread.
            if (this.InvokeRequired)
            {
                // Invoke blocks the calling worker until the UI thread has set the image.
                this.Invoke(new Action<ImageType, int>(this.changeGesturesImages), imageType, level);
                return;
            }
            //nie trzeba używać blokad zasobów, zakładamy że ta metoda jest używana tylko w jednym wątku
            switch (imageType)
            {
                case ImageType.LeftEye:
                    pbLeftEye.Image = this.getEyeImage(leftEyeClosed);
                    break;
                case ImageType.RightEye:
                    pbRightEye.Image = this.getEyeImage(rightEyeClosed);
                    break;
                case ImageType.Volume:
                    int volume = this.getVolume();
                    volume /= 25;
                    if (volume > 3) volume = 3;
                    pbSoundVolume.Image = this.getSoundVolumeImage(volume);
                    break;
                case ImageType.Rewind:
                    pbFastForward.Image = this.getFastForwardImage(0);
                    pbRewind.Image = this.getRewindImage(level);
                    break;
                case ImageType.FastForward:
                    pbRewind.Image = this.getRewindImage(0);
                    pbFastForward.Image = this.getFastForwardImage(level);
                    break;
                case ImageType.Brightness:
                    int brightness = this.brightness.GetBrightness();
                    brightness /= 25;
                    if (brightness > 3) brightness = 3;
                    this.pbBrightness.Image = this.getBrightnessImage(brightness);
                    break;
            }
        }

        /// <summary>
        /// Moves the gesture cursor only when the start sample has changed since the last paint,
        /// centring the 70×70 control on it: a start at (500, 300) puts its top-left corner at
        /// (465, 265). Its visibility follows the gesture state at that moment.
        /// </summary>
        private void GesturesVideoForm_Paint(object sender, PaintEventArgs e)
        {
            if (!this.gestureStartSample.Equals(this.previousGestureStartSample))
            {
                this.gazeCursorGesture.Cursor = this.Cursor;
                this.gazeCursorGesture.Width = 70;
                this.gazeCursorGesture.Height = this.gazeCursorGesture.Width;
                this.gazeCursorGesture.Visible = this.aktualnyStanGestu == StanGestu.GestPrawegoOka || this.aktualnyStanGestu == StanGestu.GestLewegoOka;
                this.gazeCursorGesture.Left = (int)this.gestureStartSample.PositionF.X - (this.gazeCursorGesture.Width / 2);
                this.gazeCursorGesture.Top = (int)this.gestureStartSample.PositionF.Y - (this.gazeCursorGesture.Height / 2);
                this.gazeCursorGesture.BringToFront();

                this.previousGestureStartSample = this.gestureStartSample;
            }
        }

        /// <summary>
        /// While the worker runs, this close is cancelled and the stop flag is set; the worker
        /// leaves its loop within one iteration, and its completion calls Close again, which is
        /// allowed once the worker is no longer busy.
        /// </summary>
        private void GesturesVideoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.gesturesAnalysisBackgroundWorker.IsBusy)
            {
                e.Cancel = true;
                this.requestStopGestureAnalysisBackgroundWorker = true;
            }
        }

        /// <summary>
        /// Releases the worker after the form has closed.
        /// </summary>
        private void GesturesVideoForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.gesturesAnalysisBackgroundWorker.Dispose();
        }

        /// <summary>
        /// Completes the close that FormClosing cancelled.
        /// </summary>
        private void gesturesAnalysisBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Close();
        }
    }
}
