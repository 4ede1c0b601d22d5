/*
 * Plays a video in the eyetracker video form while a background loop turns eye closures, read from
 * tracker eye detection, into playback commands. The constructor builds the gesture pictures,
 * applies the colour scheme, checks the gesture settings and starts the worker. Closing the form
 * sets a volatile flag that ends the loop. Every 10 ms the worker samples the eye states and the
 * left-eye position and compares them with the previous sample and with the start of the current
 * state. Holding both eyes closed pauses, reopening an eye plays, a closed left eye winds the
 * video, and a closed right eye steps the volume or brightness. Picture boxes are refreshed
 * through changeGesturesImages, which moves each update onto the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using BrivaRix.Eyetracking;
using BrivaRix.Eyetracking.GazeTextEntry;


namespace BrivaRix.Eyetracking.YouTube
{
    /// <summary>
    /// Video form in which playback is driven by closing one eye or both, as analysed by the worker
    /// below.
    /// </summary>
    public class OneEyeGesturesVideoForm : EyetrackerVideoForm
    {
        /// <summary>
        /// Every argument except the gesture settings and the colour scheme is passed to the base
        /// form; those two are used only here.
        /// </summary>
        public OneEyeGesturesVideoForm(string videoId,
            IEyetracker et,
            GazeSmoothingFilter filter,
            TimeSpan dwellTime,
            TimeSpan activationTime,
            TimeSpan moviesDwellTime,
            EyeSide eyeSide,
            bool gazeCursorVisible,
            GazeGestureSettings gazeGestureSettings,
            UIColorScheme colorScheme,
            bool searchButtonVisible,
            int initialSoundVolume,
            bool enableKeyboardControl,
            GazeTextEntrySettings gazeTextEntrySettings,
            GazeTextEditorSettings gazeTextEditorSettings,
            MovEyeExperimentSettings experimentSettings)
            : base(videoId, et, filter, dwellTime, activationTime, moviesDwellTime, eyeSide, gazeCursorVisible, searchButtonVisible, initialSoundVolume, enableKeyboardControl, gazeTextEntrySettings, gazeTextEditorSettings, experimentSettings)
        {
            this.InitializeComponent();
            // Records the form size as set by InitializeComponent; OnLoad uses it as the reference
            // for fitting the form to the screen.
            this.oryginalSize = this.Size;

            this.ApplyColorScheme(colorScheme);

            this.gazeGestureSettings = gazeGestureSettings;
            // The throw comes before RunWorkerAsync, so the worker is not started with settings in
            // this mode.
            if (gazeGestureSettings.Mode == GazeGestureSettings.LevelCalculatingMode.NotApplicable)
                throw new System.Exception("Incorrect mode of level calculations");

            // Starts the analysis loop at once; it first sleeps for the suppression time, so early
            // tracker readings are ignored. It ends when the form closes.
            this.FormClosed += (sender, e) => this.requestStopGestureAnalysisBackgroundWorker = true;
            // Started last, after gazeGestureSettings is assigned, because DoWork reads those
            // settings straight away.
            this.gesturesAnalysisBackgroundWorker.RunWorkerAsync();
        }

        Size oryginalSize;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs after base.OnLoad, so the base form's own load handling happens before the form
            // is fitted from the designer size.
            ControlsRescalingHelper.FitFormToScreen(this, this.oryginalSize);
        }




        /// <summary>
        /// Set once in the constructor; the worker thread reads it for timings and to turn eye
        /// movement into levels and directions.
        /// </summary>
        GazeGestureSettings gazeGestureSettings;
        /// <summary>
        /// Volatile because the FormClosed handler writes it on the UI thread and the worker polls
        /// it on each pass.
        /// </summary>
        private volatile bool requestStopGestureAnalysisBackgroundWorker = false;


        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox pbLeftEye;
        private System.Windows.Forms.PictureBox pbRightEye;
        private System.Windows.Forms.PictureBox pbSoundVolume;
        private System.Windows.Forms.PictureBox pbRewind;
        private System.Windows.Forms.PictureBox pbPlayPause;
        private System.Windows.Forms.PictureBox pbFastForward;
        private System.Windows.Forms.PictureBox pbBrightness;
        /// <summary>
        /// Runs gesturesAnalysisBackgroundWorker_DoWork; it is wired up in InitializeComponent and
        /// started by the constructor.
        /// </summary>
        private System.ComponentModel.BackgroundWorker gesturesAnalysisBackgroundWorker;

        #region GestureAnalysisAlhorithm

        /// <summary>
        /// Selects which picture box changeGesturesImages refreshes.
        /// </summary>
        enum ImageType { LeftEye, RightEye, Volume, Brightness, Rewind, FastForward };

        /// <summary>
        /// Runs on a worker thread until the form closes, polling the tracker every 10 ms.
        /// </summary>
        private void gesturesAnalysisBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Because of this sleep, the first sample below is taken only after the suppression
            // time has passed.
            Thread.Sleep(this.gazeGestureSettings.CharacteristicTimes.InitialGestureAnalysisSuppressionTime);

            var now = DateTime.Now;

            // Each sample pairs the left-eye gaze position with the closed flags of both eyes; an
            // eye the tracker does not detect counts as closed.
            GesturesEyeDataSample previous = new GesturesEyeDataSample
            {
                PositionF = et.LeftEyeData.PositionF,
                Time = now,
                LeftEyeClosed = this.leftEyeClosed,
                RightEyeClosed = this.rightEyeClosed
            };


            //state
            int level = 0;
            // Null until a left-eye wind gesture has a direction; true means Left (rewind), and
            // false means any other direction (fast-forward).
            bool? leftOrRight = null;
            // stateStart marks when the current combination of eye states began.
            // LastUpdatePositionStart is the reference for the wind level and direction. Both are
            // reset at the same points.
            var stateStart = previous;
            var LastUpdatePositionStart = previous;

            while (!this.requestStopGestureAnalysisBackgroundWorker)
            {
                //get current
                var currentTime = DateTime.Now;
                GesturesEyeDataSample current = new GesturesEyeDataSample
                {
                    PositionF = et.LeftEyeData.PositionF,
                    Time = currentTime,
                    LeftEyeClosed = this.leftEyeClosed,
                    RightEyeClosed = this.rightEyeClosed
                };

                // While the gaze keyboard is open the eyes serve the keyboard: no gesture is
                // analysed, and the analysis starts again from the eyes' state when it closes.
                if (this.gazeKeyboardOpen)
                {
                    previous = stateStart = LastUpdatePositionStart = current;
                    leftOrRight = null;
                    Thread.Sleep(10);
                    continue;
                }

                //analyze change of photo
                bool photoHasChanged = false;
                // A change in either eye's closed flag starts a new state and refreshes that eye's
                // picture. If both eyes change in the same sample, both pictures are refreshed.
                if (current.LeftEyeClosed != previous.LeftEyeClosed)
                {
                    photoHasChanged = true;
                    stateStart = current;
                    LastUpdatePositionStart = current;
                    this.changeGesturesImages(ImageType.LeftEye);
                }

                if (current.RightEyeClosed != previous.RightEyeClosed)
                {
                    photoHasChanged = true;
                    stateStart = current;
                    LastUpdatePositionStart = current;
                    this.changeGesturesImages(ImageType.RightEye);
                }


                //analyze requests to perform
                if (current.LeftEyeClosed && current.RightEyeClosed && // PLAY-PAUSE GESTURE
                    currentTime - stateStart.Time > this.gazeGestureSettings.CharacteristicTimes.PauseDelay &&
                    currentTime - LastUpdatePositionStart.Time > this.gazeGestureSettings.CharacteristicTimes.PauseDelay)
                    this.pause();
                else
                {
                    // Reached when the pause test fails. That test pauses on every pass once both
                    // eyes have been closed longer than PauseDelay: with a 1 s delay, closing both
                    // eyes at t=0 calls pause() on each pass after t=1 s. Right after a state
                    // change, play() is called unless both eyes are closed.
                    if (photoHasChanged)
                        if (!current.LeftEyeClosed || !current.RightEyeClosed)
                            this.play();

                    // While the left eye stays closed, the level and direction are recomputed on
                    // every pass, measured from the state start to the current sample.
                    if (current.LeftEyeClosed) //REWIND/FF GESTURE
                    {

                        level = this.gazeGestureSettings.GetWindLevelFromEyeData(LastUpdatePositionStart, current);
                        var direction = this.gazeGestureSettings.GetDirectionFromEyeData(LastUpdatePositionStart, current);
                        leftOrRight = direction == GazeGestureSettings.EyeTranslationDirection.Left;

                        if (level > 0)
                        {
                            var action = new Action(() =>
                            {
                                // The lambda captures leftOrRight and level. Invoke waits for it
                                // to run, so it sees this pass's values.
                                this.changeGesturesImages(leftOrRight.Value ? ImageType.Rewind : ImageType.FastForward, level);
                            });

                            // The image update is marshalled only when called off the UI thread.
                            if (this.InvokeRequired)
                                Invoke(action);
                        }
                    }

                    // The gesture completes on the sample in which the left eye reopens, if a
                    // direction was recorded and the last level is above zero; play() has already
                    // run in this pass. For example, level 3 toward Left calls rewind(10) three
                    // times, then shows the level-0 rewind picture.
                    if (!current.LeftEyeClosed && previous.LeftEyeClosed && leftOrRight != null && level > 0) // ON GESTURE COMPLETED
                    {
                        for (int i = 0; i < level; i++)
                        {
                            if (leftOrRight.Value)
                                this.rewind(10);
                            else
                                this.fastforward(10);
                        }
                        if (leftOrRight.Value)
                            this.changeGesturesImages(ImageType.Rewind);
                        else
                            this.changeGesturesImages(ImageType.FastForward);

                        //reset
                        leftOrRight = null;
                        // Clearing both fields keeps later passes from repeating the wind with the
                        // old level.
                        level = 0;
                    }


                    //// SOUND i JASNOŚĆ :
                    if (current.RightEyeClosed)
                    {
                        // The direction since stateStart chooses brightness (Up/Down) or volume
                        // (Left/Right). One step is taken each time the computed level rises above
                        // level, which holds the previous pass's value. If gaze moves Right and
                        // the level goes 0→1→2, volumeUp runs twice. A fall does not act, but it
                        // lowers level, so a later rise steps again.
                        var direction = this.gazeGestureSettings.GetDirectionFromEyeData(stateStart, current);

                        // Holds either the brightness level or the volume level, depending on direction.
                        int volumeOrBrightnessLevel = 0;

                        // If the direction matches none of the four cases, the value stays 0 and
                        // level is reset to 0 below.
                        switch (direction)
                        {
                            case GazeGestureSettings.EyeTranslationDirection.Up:
                            case GazeGestureSettings.EyeTranslationDirection.Down:
                                {
                                    volumeOrBrightnessLevel = this.gazeGestureSettings.GetBrightnessLevelFromEyeData(stateStart, current);

                                    if (volumeOrBrightnessLevel != level)
                                        this.changeGesturesImages(ImageType.Brightness);
                                    break;
                                }
                            case GazeGestureSettings.EyeTranslationDirection.Left:
                            case GazeGestureSettings.EyeTranslationDirection.Right:
                                {
                                    volumeOrBrightnessLevel = this.gazeGestureSettings.GetSoundVolumeLevelFromEyeData(stateStart, current);

                                    if (volumeOrBrightnessLevel != level)
                                        this.changeGesturesImages(ImageType.Volume);
                                    break;
                                }
                        }

                        switch (direction)
                        {
                            case GazeGestureSettings.EyeTranslationDirection.Left:
                                {
                                    if (volumeOrBrightnessLevel > level)
                                    {
                                        this.volumeDown();
                                    }
                                    break;
                                }
                            case GazeGestureSettings.EyeTranslationDirection.Right:
                                {
                                    if (volumeOrBrightnessLevel > level)
                                    {
                                        this.volumeUp();
                                    }
                                    break;
                                }
                            case GazeGestureSettings.EyeTranslationDirection.Up:
                                {
                                    // The step is skipped when the brightness helper reports no
                                    // support for brightness control, but level is still updated
                                    // below.
                                    if (volumeOrBrightnessLevel > level &&
                                        this.brightness.SupportForBrightnessControl)
                                    {
                                        this.brightnessUp();
                                    }
                                    break;
                                }
                            case GazeGestureSettings.EyeTranslationDirection.Down:
                                {
                                    if (volumeOrBrightnessLevel > level &&
                                        this.brightness.SupportForBrightnessControl)
                                    {
                                        this.brightnessDown();
                                    }
                                    break;
                                }
                        }

                        // Stores this pass's level, so the next pass steps only on a further rise.
                        level = volumeOrBrightnessLevel;
                    }
                }


                // for new loop
                previous = current;
                // A short pause between samples keeps the loop from taking a whole processor core.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Returns the closed-eye picture or the open-eye picture.
        /// </summary>
        private Image getEyeImage(bool eyeClosed)
        {
            if (eyeClosed)
                return Properties.Resources.gestures_closeeye;

            return Properties.Resources.gestures_openeye;
        }



        /// <summary>
        /// Maps 0 to 3 onto the four volume pictures; any other value, negatives included, falls to
        /// the default shared with case 3.
        /// </summary>
        private Image getSoundVolumeImage(int number)
        {
            switch (number)
            {
                case 0: return Properties.Resources.gestures_vl0;
                case 1: return Properties.Resources.gestures_vl1;
                case 2: return Properties.Resources.gestures_vl2;
                default:
                case 3: return Properties.Resources.gestures_vl3;
            }
        }

        private Image getBrightnessImage(int number)
        {
            switch (number)
            {
                case 0: return Properties.Resources.gestures_br0;
                case 1: return Properties.Resources.gestures_br1;
                case 2: return Properties.Resources.gestures_br2;
                default:
                case 3: return Properties.Resources.gestures_br3;
            }
        }

        /// <summary>
        /// Level 0 is the idle rewind picture shown after a gesture completes; any value outside 0
        /// to 2 shows the level-3 picture.
        /// </summary>
        private Image getRewindImage(int number)
        {
            switch (number)
            {
                case 0: return Properties.Resources.gestures_rw;
                case 1: return Properties.Resources.gestures_rw1;
                case 2: return Properties.Resources.gestures_rw2;
                default:
                case 3: return Properties.Resources.gestures_rw3;
            }
        }

        private Image getFastForwardImage(int number)
        {
            switch (number)
            {
                case 0: return Properties.Resources.gestures_fw;
                case 1: return Properties.Resources.gestures_fw1;
                case 2: return Properties.Resources.gestures_fw2;
                default:
                case 3: return Properties.Resources.gestures_fw3;
            }
        }

        /// <summary>
        /// An eye reads as closed whenever the tracker does not detect it, so any loss of detection
        /// looks like a closed eye.
        /// </summary>
        private bool leftEyeClosed { get { return !this.et.LeftEyeDetected; } }
        private bool rightEyeClosed { get { return !this.et.RightEyeDetected; } }

        private void changeGesturesImages(ImageType imageType, int level = 0)
        {
            // Called from the gesture worker too; the pictures are set on the UI thread.
            if (this.InvokeRequired)
            {
                // Calls itself again on the UI thread with the same arguments and returns, so the
                // switch below runs only on that thread.
                this.Invoke(new Action<ImageType, int>(this.changeGesturesImages), imageType, level);
                return;
            }
            switch (imageType)
            {
                case ImageType.LeftEye:
                    this.pbLeftEye.Image = this.getEyeImage(this.leftEyeClosed);
                    break;
                case ImageType.RightEye:
                    this.pbRightEye.Image = this.getEyeImage(this.rightEyeClosed);
                    break;
                case ImageType.Volume:
                    // The volume is divided by 25 to give a picture index, capped at 3. For
                    // example, 60 gives 2, and 100 gives 4, which is capped to 3.
                    int v = this.getVolume();
                    v /= 25;
                    if (v > 3) v = 3;
                    this.pbSoundVolume.Image = this.getSoundVolumeImage(v);
                    break;
                case ImageType.Rewind:
                    this.pbRewind.Image = this.getRewindImage(level);
                    break;
                case ImageType.FastForward:
                    this.pbFastForward.Image = this.getFastForwardImage(level);
                    break;
                case ImageType.Brightness:
                    // Uses the same mapping for brightness: 49 gives 1 and 75 gives 3.
                    int b = this.brightness.GetBrightness();
                    b /= 25;
                    if (b > 3) b = 3;
                    this.pbBrightness.Image = this.getBrightnessImage(b);
                    break;
                default: break;
            }
        }

        #endregion



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here; base.Dispose runs whether or not
            // disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbLeftEye = new System.Windows.Forms.PictureBox();
            this.pbRightEye = new System.Windows.Forms.PictureBox();
            this.pbSoundVolume = new System.Windows.Forms.PictureBox();
            this.pbRewind = new System.Windows.Forms.PictureBox();
            this.pbPlayPause = new System.Windows.Forms.PictureBox();
            this.pbFastForward = new System.Windows.Forms.PictureBox();
            this.pbBrightness = new System.Windows.Forms.PictureBox();
            this.gesturesAnalysisBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.pbLeftEye)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRightEye)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSoundVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRewind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPlayPause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFastForward)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBrightness)).BeginInit();
            this.SuspendLayout();
            // 
            // lbProgressBarContent
            // 
            this.lbProgressBarContent.Text = "Volume:";
            // 
            // btnRelatedVideoUp
            // 
            this.btnRelatedVideoUp.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnRelatedVideoUp.FlatAppearance.BorderSize = 3;
            // 
            // btnRelatedVideoDown
            // 
            this.btnRelatedVideoDown.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnRelatedVideoDown.FlatAppearance.BorderSize = 3;
            // 
            // progressBar
            // 
            this.progressBar.Maximum = 10000;
            this.progressBar.Step = 1;
            this.progressBar.TickFrequency = 2500F;
            this.progressBar.Value = 1000;
            // 
            // pbLeftEye
            // 
            this.pbLeftEye.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_openeye;
            this.pbLeftEye.Location = new System.Drawing.Point(324, 600);
            this.pbLeftEye.Name = "pbLeftEye";
            this.pbLeftEye.Size = new System.Drawing.Size(100, 60);
            this.pbLeftEye.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLeftEye.TabIndex = 15;
            this.pbLeftEye.TabStop = false;
            // 
            // pbRightEye
            // 
            this.pbRightEye.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_openeye;
            this.pbRightEye.Location = new System.Drawing.Point(527, 600);
            this.pbRightEye.Name = "pbRightEye";
            this.pbRightEye.Size = new System.Drawing.Size(100, 60);
            this.pbRightEye.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbRightEye.TabIndex = 16;
            this.pbRightEye.TabStop = false;
            // 
            // pbSoundVolume
            // 
            this.pbSoundVolume.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_vl3;
            this.pbSoundVolume.Location = new System.Drawing.Point(52, 672);
            this.pbSoundVolume.Name = "pbSoundVolume";
            this.pbSoundVolume.Size = new System.Drawing.Size(122, 88);
            this.pbSoundVolume.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbSoundVolume.TabIndex = 17;
            this.pbSoundVolume.TabStop = false;
            // 
            // pbRewind
            // 
            this.pbRewind.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_rw;
            this.pbRewind.Location = new System.Drawing.Point(229, 672);
            this.pbRewind.Name = "pbRewind";
            this.pbRewind.Size = new System.Drawing.Size(122, 88);
            this.pbRewind.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbRewind.TabIndex = 18;
            this.pbRewind.TabStop = false;
            // 
            // pbPlayPause
            // 
            this.pbPlayPause.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_pp;
            this.pbPlayPause.Location = new System.Drawing.Point(409, 672);
            this.pbPlayPause.Name = "pbPlayPause";
            this.pbPlayPause.Size = new System.Drawing.Size(122, 88);
            this.pbPlayPause.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPlayPause.TabIndex = 19;
            this.pbPlayPause.TabStop = false;
            // 
            // pbFastForward
            // 
            this.pbFastForward.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_fw;
            this.pbFastForward.Location = new System.Drawing.Point(585, 672);
            this.pbFastForward.Name = "pbFastForward";
            this.pbFastForward.Size = new System.Drawing.Size(122, 88);
            this.pbFastForward.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbFastForward.TabIndex = 20;
            this.pbFastForward.TabStop = false;
            // 
            // pbBrightness
            // 
            this.pbBrightness.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_br2;
            this.pbBrightness.Location = new System.Drawing.Point(768, 672);
            this.pbBrightness.Name = "pbBrightness";
            this.pbBrightness.Size = new System.Drawing.Size(122, 88);
            this.pbBrightness.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbBrightness.TabIndex = 21;
            this.pbBrightness.TabStop = false;
            // 
            // gesturesAnalysisBackgroundWorker
            // 
            this.gesturesAnalysisBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.gesturesAnalysisBackgroundWorker_DoWork);
            // 
            // OneEyeGesturesVideoForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1369, 772);
            this.Controls.Add(this.pbBrightness);
            this.Controls.Add(this.pbFastForward);
            this.Controls.Add(this.pbPlayPause);
            this.Controls.Add(this.pbRewind);
            this.Controls.Add(this.pbSoundVolume);
            this.Controls.Add(this.pbRightEye);
            this.Controls.Add(this.pbLeftEye);
            this.Name = "OneEyeGesturesVideoForm";
            this.Text = "GesturesVideoForm";
            this.Controls.SetChildIndex(this.pbLeftEye, 0);
            this.Controls.SetChildIndex(this.pbRightEye, 0);
            this.Controls.SetChildIndex(this.pbSoundVolume, 0);
            this.Controls.SetChildIndex(this.pbRewind, 0);
            this.Controls.SetChildIndex(this.pbPlayPause, 0);
            this.Controls.SetChildIndex(this.pbFastForward, 0);
            this.Controls.SetChildIndex(this.pbBrightness, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel1, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel2, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel3, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel4, 0);
            this.Controls.SetChildIndex(this.lbProgressBarContent, 0);
            this.Controls.SetChildIndex(this.lbVideoTitle, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.btnRelatedVideoUp, 0);
            this.Controls.SetChildIndex(this.btnRelatedVideoDown, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pbLeftEye)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRightEye)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSoundVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRewind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPlayPause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFastForward)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBrightness)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
