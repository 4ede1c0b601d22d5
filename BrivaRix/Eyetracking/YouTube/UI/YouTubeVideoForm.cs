/*
 * Plays a video in an embedded browser page and lets the user drive it by keyboard or by clicking
 * four related-video panels, logging actions with a snapshot of the player state. The constructor
 * loads the page and fills the panels. When the page script calls ScriptManager.VideoLoaded, the
 * current VideoId is loaded, the player resized and the panels refreshed; on the first call only,
 * the background worker sets the starting volume and, in experiment mode, the brightness and
 * volume. Playback, volume and brightness actions go through PlaybackHandling and Brightness, then
 * show a scaled progress bar that a shared timer hides again. Many methods may run off the UI
 * thread, so they reach controls through Invoke when InvokeRequired.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Management;
using Google.Apis.YouTube.v3.Data;
using System.Globalization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace BrivaRix.Eyetracking.YouTube.UI
{    
    public partial class YouTubeVideoForm : Form
    {
        /// <summary>
        /// The current video id. Setting it raises VideoChanged with the new id on every set, even
        /// when the value is unchanged; only this class can set it.
        /// </summary>
        public string VideoId
        {
            get
            {
                return videoId;
            }
            private set
            {                
                videoId = value;
                if (VideoChanged != null)
                {
                    VideoChanged(this, new YouTubeVideoChangedEventArgs() { VideoId = videoId });
                }
            }
        }
        /// <summary>
        /// Raised from the VideoId setter, before PlaybackHandling loads the new video, so handlers
        /// get the id before playback switches.
        /// </summary>
        public event EventHandler<YouTubeVideoChangedEventArgs> VideoChanged;
        /// <summary>
        /// Raised by ScriptManager.VideoEnded when the page script reports the end; the sender is
        /// the ScriptManager, not the form.
        /// </summary>
        public event EventHandler VideoEnded;

        public class YouTubeVideoChangedEventArgs : EventArgs
        {
            public string VideoId;
        }

        string videoId;
        /// <summary>
        /// Copied from experimentSettings.Enabled in the constructor. When true, each logAdd call
        /// also saves a screenshot, and the experiment-only keys and startup settings apply.
        /// </summary>
        protected bool experiment;
        protected MovEyeExperimentSettings experimentSettings;
        private YouTubeRelatedVideos relatedVideosManager;
        /// <summary>
        /// Created once in the constructor and used for player queries and commands; loading a
        /// video from a panel or a search uses a separate new PlaybackHandling on the same browser.
        /// </summary>
        private PlaybackHandling playbackManager;
        /// <summary>
        /// Total number of items requested from YouTubeRelatedVideos: enough for
        /// maxRelatedVideosBatch screens, plus one.
        /// </summary>
        private int numberOfRelatedVideos;
        /// <summary>
        /// Zero-based index of the batch shown in the panels. It stays within 0 to
        /// maxRelatedVideosBatch - 1 and resets to 0 when another video loads.
        /// </summary>
        private int presentRelatedVideosBatch;
        private int maxRelatedVideosBatch;
        private int initialSoundVolume;
        private bool enableKeyboardControl;
        /// <summary>
        /// Set by the browser's DocumentCompleted handler and by ScriptManager.VideoLoaded; until
        /// then getStateDescription reports state -2 without asking the player.
        /// </summary>
        protected bool webBrowserDocumentCompleted = false;
        protected Brightness brightness = new Brightness();

        /// <summary>
        /// Shared timer that hides the progress bar and its label after 2.5 s.
        /// showProgressBarAndLabel restarts it, so the bar stays up while actions keep coming.
        /// </summary>
        private System.Windows.Forms.Timer timerProgressBarHidding = new System.Windows.Forms.Timer()
        {
            Interval = 2500,
            Enabled = false
        };
        /// <summary>
        /// Ensures the Tick handler is attached only once, so repeated showProgressBarAndLabel
        /// calls do not stack handlers.
        /// </summary>
        private bool timerWasAlreadySet = false;
        /// <summary>
        /// Title of the loaded video, set by aktualizujTytułFilmu and written back into the title
        /// label by the changeLabelTemporary timers.
        /// </summary>
        private string videoTitle;

        /// <summary>
        /// Passes no id, which the main constructor replaces with its default id. It also sets a
        /// starting volume of 10, turns keyboard control on and uses the default experiment
        /// settings.
        /// </summary>
        public YouTubeVideoForm()
            : this(null, 10, true, MovEyeExperimentSettings.Default)
        {
        }

        #region Constructor and build-in methods     
        /// <summary>
        /// Step in percentage points that volumeUp and volumeDown apply, and the amount they show
        /// on the bar.
        /// </summary>
        private int volumeStep = 10;//%
        public YouTubeVideoForm(string videoId, int initialSoundVolume, bool enableKeyboardControl, MovEyeExperimentSettings experimentSettings)
        {
            // A blank id is replaced with a fixed default id, so VideoId and the related-video
            // lookups below always have an id to work with.
            if(string.IsNullOrWhiteSpace(videoId)) videoId = "-9ESBUx-YXU";
			// Setting VideoId here raises VideoChanged, but no outside handler can be attached yet
			// while the constructor runs.
			this.VideoId = videoId; 

			this.initialSoundVolume = initialSoundVolume;
			this.enableKeyboardControl = enableKeyboardControl;
			experiment = experimentSettings.Enabled;
			this.experimentSettings = experimentSettings;
			// Clears the action log, so this form's session starts with an empty log.
			Log.Reset();

			// The controls must exist before the handlers below attach to webBrowser and before
			// the panels are filled.
			InitializeComponent();

			//to fix background color
			webBrowser.DocumentCompleted += (_sender, _e) =>
			{
				// Marks the page as ready for getStateDescription, then paints the page background
				// in the form's color.
				webBrowserDocumentCompleted = true;
				webBrowser.Document.BackColor = this.BackColor;
			};

			relatedVideosManager = new YouTubeRelatedVideos();

			playbackManager = new PlaybackHandling(this, webBrowser);

			//interakcja
			webBrowser.ObjectForScripting = new ScriptManager(this);
			// ObjectForScripting is set before navigating, so the loaded page's script can reach
			// ScriptManager, for example to call VideoLoaded.
			webBrowser.Navigate("http://www.player-host.example/yt/index.html");
			// A disabled browser takes no mouse or keyboard input, so the page cannot take focus
			// away from ProcessCmdKey. It is set as the Control's, since Mono's WebBrowser rejects its own Enabled.
			((Control)webBrowser).Enabled = false;

			presentRelatedVideosBatch = 0;
			// Three batches, numbered 0 to 2, can be paged through with the up and down buttons or
			// with the digit keys.
			maxRelatedVideosBatch = 3;
			// With RelatedVideosPerScreen of 4, for example, this requests 3 * 4 + 1 = 13 items,
			// while the last batch reads indices 8 to 11.
			numberOfRelatedVideos = maxRelatedVideosBatch * GazeInteractionSettings.RelatedVideosPerScreen + 1;

			// The bar and its label stay hidden until an action calls showProgressBarAndLabel.
			progressBar.Hide();
			lbProgressBarContent.Hide();

            if (!string.IsNullOrWhiteSpace(videoId))
            {
                // Any failure while fetching the related videos or the title is ignored here,
                // leaving the designer's placeholder texts in the panels and title.
                try
                {
                    updateRelatedVideos(YouTubeUrlHelperFunctions.GetFullYouTubeAddress(videoId), 0, numberOfRelatedVideos);
                    aktualizujTytułFilmu(YouTubeUrlHelperFunctions.GetFullYouTubeAddress(videoId));
                }
                catch { }
            }
            else
            {
                string VIDEOADDRESS = "https://www.youtube.com/watch?v=-9ESBUx-YXU";
                updateRelatedVideos(VIDEOADDRESS, 0, numberOfRelatedVideos);
                aktualizujTytułFilmu(VIDEOADDRESS);
            }           
        }

        private void YouTubeVideoForm_Load(object sender, EventArgs e)
        {

        }   

        /// <summary>
        /// Runs on the worker thread started by the first VideoLoaded call, so setVolume and the
        /// brightness methods take their Invoke paths to reach the UI.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Polls every 100 ms until PlaybackHandling reports the browser ready, with no time
            // limit.
            do
            {
                Thread.Sleep(100);
            }
            while (!playbackManager.IsWebBrowserReady());
            try
            {
                // A failure while setting the starting volume is only logged, so the experiment
                // settings below are still tried.
                setVolume(initialSoundVolume);
            }
            catch (Exception ex)
            {
                Log.AddError(ex);
            }

            if (experiment)
            {
                try
                {
                    // Brightness goes to the middle level only when the settings ask for it, and
                    // the volume goes to 50. A failure in either is logged and shown in a warning
                    // box.
                    if(experimentSettings.SetBrightnessTo50Percent) setExperimentInitialBrightness();
                    setExperimentInitialVolume();
                }
                catch (Exception ex)
                {
                    Log.AddError(ex);
                    MessageBox.Show("Nie udało się ustawić jasności i głośności zgodnie z warunkami eksperymentu", this.Text,  MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }
        #endregion

        protected void aktualizujTytułFilmu(string youtubeUrl)
        {
                // Fetches the title through YouTubeRelatedVideos and keeps it in videoTitle, so
                // temporary label texts can be replaced by it later.
                lbVideoTitle.Text = videoTitle = YouTubeRelatedVideos.GetNewVideoTitle(youtubeUrl);
        }

        /// <summary>
        /// Refetches the related list for youTubeUrl on every call, then fills the panels from the
        /// slice that starts at RelatedVideosPerScreen * relatedVideosBatch. With 4 per screen,
        /// batch 1 shows items 4, 5, 6 and 7.
        /// </summary>
        private void updateRelatedVideos(string youTubeUrl, int relatedVideosBatch, int numberOfRelatedVideos)
        {
            // The list is rebuilt before indexing, so the indices below refer to the list for
            // youTubeUrl and not to an earlier video's list.
            relatedVideosManager.UpdateRelatedVideosStructure(youTubeUrl, numberOfRelatedVideos);
            relatedVideoPanel1.UpdateRelatedVideo(relatedVideosManager.RelatedVideos.Items[GazeInteractionSettings.RelatedVideosPerScreen * relatedVideosBatch].Snippet);
            relatedVideoPanel2.UpdateRelatedVideo(relatedVideosManager.RelatedVideos.Items[1 + GazeInteractionSettings.RelatedVideosPerScreen * relatedVideosBatch].Snippet);
            relatedVideoPanel3.UpdateRelatedVideo(relatedVideosManager.RelatedVideos.Items[2 + GazeInteractionSettings.RelatedVideosPerScreen * relatedVideosBatch].Snippet);
            // A disabled fourth panel is not updated and keeps whatever it showed before.
            if (relatedVideoPanel4.Enabled)
                relatedVideoPanel4.UpdateRelatedVideo(relatedVideosManager.RelatedVideos.Items[3 + GazeInteractionSettings.RelatedVideosPerScreen * relatedVideosBatch].Snippet);
        }

        //maximum should be greater than 0
        private void showProgressBarAndLabel(double maximum, double value, string text)
        {
            // Negative maximums are ignored. A maximum of zero passes the check and gives a bar
            // maximum of 0.
            if (maximum < 0)
                return;

            // The hide handler is attached on the first call, using the guard flag, rather than
            // once per call.
            if (!timerWasAlreadySet)
            {
                timerWasAlreadySet = true;
                timerProgressBarHidding.Tick += (s, e) =>
                {
                    timerProgressBarHidding.Stop();
                    progressBar.Hide();
                    lbProgressBarContent.Hide();
                    lbVideoTitle.Show();
                };
            }

            progressBar.Step = 1;
            // Values are scaled by 100, so fractional inputs keep two decimals on the integer bar.
            // A volume of 40 out of 100 gives Maximum 10000, Value 4000 and a tick every 2500, one
            // per quarter.
            progressBar.Maximum = (int)(100 * maximum);
            progressBar.TickFrequency = (int)(100 * maximum / 4);
            progressBar.Value = (int)(100 * value);
            lbProgressBarContent.Text = text;
            lbProgressBarContent.Show();
            progressBar.Show();
            // The title label occupies the same place as the bar and its label, so it is hidden
            // while they show and brought back by the timer.
            lbVideoTitle.Hide();
            // Stopping and starting again restarts the 2.5 s count, so the bar hides 2.5 s after
            // the last call rather than the first.
            if (!timerProgressBarHidding.Enabled)
            {
                timerProgressBarHidding.Start();
            }
            else
            {
                timerProgressBarHidding.Stop();
                timerProgressBarHidding.Start();
            }
        } 
        /// <summary>
        /// Entry point for callers on any thread. It runs the double-valued version on the UI
        /// thread through Invoke when needed.
        /// </summary>
        public void ShowProgressBarAndLabel(int maximum, int value, string text)
        {
            Action<double, double, string> method = showProgressBarAndLabel;
            if (this.InvokeRequired)
            {
                this.Invoke(method, maximum, value, text);
            }
            else
            {
                showProgressBarAndLabel(maximum, value, text);
            }
        }

        /// <summary>
        /// Each call creates its own timer, which then shows the title of the video loaded at that time.
        /// </summary>
        private void changeLabelTemporary(string text, Label label)
        {
            label.Text = text;
            System.Windows.Forms.Timer restoreTimer = new System.Windows.Forms.Timer();
            restoreTimer.Interval = 2500;
            // When two calls overlap, the earlier timer writes back the title first, which can
            // happen before the later text has been shown for 2.5 s.
            restoreTimer.Tick += (s, e) =>
            {
                label.Text = videoTitle;
                restoreTimer.Stop();
            };
            restoreTimer.Start();
        }

        /// <summary>
        /// Raised by logAdd in experiment mode with the screenshot file name, so subclasses can
        /// react to each saved snapshot.
        /// </summary>
        protected event EventHandler<ExperimentMessageEventArgs> experimentMessage;
        protected class ExperimentMessageEventArgs : EventArgs
        {
            public string Message;
            public ExperimentMessageEventArgs(string message)
            {
                Message = message;
            }
        }

        /// <summary>
        /// Draws the form's client area into a bitmap of the same size, then saves it as PNG at
        /// filePath on the calling thread.
        /// </summary>
        private void takeScreenshot(string filePath)
        {
            Rectangle ScreenShotRect = this.ClientRectangle;
            using (Bitmap ScreenShotBmp = new Bitmap(ScreenShotRect.Width, ScreenShotRect.Height))
            {
                Action toInvoke = () => this.DrawToBitmap(ScreenShotBmp, ScreenShotRect);
                // DrawToBitmap touches the form, so it runs on the UI thread. Invoke waits for it,
                // so the bitmap is complete before Save.
                this.Invoke(toInvoke);
                ScreenShotBmp.Save(filePath, ImageFormat.Png);
            }
        }

        /// <summary>
        /// Adds the entry to Log. In experiment mode it also saves a screenshot named from the
        /// subject, the action and the current time, then raises experimentMessage with that name.
        /// </summary>
        private void logAdd(Log.AcionType action, double value, Log.ActionStage stage, string stateDescription)
        {
            Log.Add(action, value, stage, stateDescription);
            if (experiment)
            {
                // The name has no directory, so the file is written relative to the process's
                // current directory.
                string fileName = "GazeYouTubePlayer " + experimentSettings.SubjectName + " " + action.ToString() + " " + BrivaRix.DateTimeHelper.CurrentDateTimePathString + ".png";
                takeScreenshot(fileName);
                if (experimentMessage != null)
                    experimentMessage(this, new ExperimentMessageEventArgs(fileName));
            }
        }

        #region Control of video playing
        /// <summary>
        /// Logs Start, then returns without an End entry if the state is 1, which isVideoPlayed
        /// counts as playing. Otherwise it starts playback and shows "Play" in the title label for
        /// 2.5 s.
        /// </summary>
        protected void play()
        {
            logAdd(Log.AcionType.Play, 0, Log.ActionStage.Start, getStateDescription());
            Action<string, Label> changeLabel = changeLabelTemporary;
            int state = playbackManager.GetPlayerState();
            if (state == 1) return;

            playbackManager.PlayVideoAPI();

            // The label change needs the UI thread, so calls from other threads go through Invoke.
            if (this.InvokeRequired)
            {
                this.Invoke(changeLabel, "Play", lbVideoTitle);
            }
            else
            {
                changeLabelTemporary("Play", lbVideoTitle);
            }
            logAdd(Log.AcionType.Play, 0, Log.ActionStage.End, getStateDescription());
        }

        /// <summary>
        /// Skips when the state is 0 or 2, the states playPause hands to play, so pausing an ended
        /// or paused video writes only a Start entry.
        /// </summary>
        protected void pause()
        {
            logAdd(Log.AcionType.Pause, 0, Log.ActionStage.Start, getStateDescription());
            Action<string, Label> changeLabel = changeLabelTemporary;
            int state = playbackManager.GetPlayerState();
            if (state == 0 || state == 2) return;

            playbackManager.PauseVideoAPI();
            if (this.InvokeRequired)
            {
                this.Invoke(changeLabel, "Pause", lbVideoTitle);
            }
            else
            {
                changeLabelTemporary("Pause", lbVideoTitle);
            }

            logAdd(Log.AcionType.Pause, 0, Log.ActionStage.End, getStateDescription());
        }

        /// <summary>
        /// Toggles by player state: 0 or 2 calls play, 1 or 3 calls pause, and any other state does
        /// nothing.
        /// </summary>
        protected void playPause()
        {
            double currentTime = playbackManager.GetCurrentTime();
            double duration = playbackManager.GetDuration();

            // Nothing happens at or past the end, which includes a time and duration of 0 before a
            // video has loaded.
            if (currentTime >= duration) return;

            int state = playbackManager.GetPlayerState();
            if (state == 0 || state == 2)
            {
                play();
            }
            else if (state == 1 || state == 3)
            {
                pause();
            }
        }

        /// <summary>
        /// States 1 and 3 both count as playing, the same pair on which playPause pauses.
        /// </summary>
        protected bool isVideoPlayed
        { 
        get
            {
                return (playbackManager.GetPlayerState() == 1 || playbackManager.GetPlayerState() == 3);
            }
        }

        /// <summary>
        /// State 0 counts as ended; rewind reads this to keep an ended video paused after seeking.
        /// </summary>
        protected bool isVideoEnded
        {
        get
            {
                return (playbackManager.GetPlayerState() == 0);
            }
        }
        #endregion

        #region Control of volume and related functions
        protected int getVolume()
        {
            return playbackManager.GetVolume();
        }
        //range: 0-100
        protected void setVolume(int newValue)
        {
            // Moves the volume by its difference from the current value, which is read on the UI
            // thread. With 30 now and 50 wanted, VolumeUpAPI(20) runs; with equal values,
            // VolumeDownAPI(0) runs.
            logAdd(Log.AcionType.SetVolume, newValue, Log.ActionStage.Start, getStateDescription());

            Action<double, double, string> _showProgressBarAndLabel = showProgressBarAndLabel;
            Func<int> function = playbackManager.GetVolume;

            int currentVolume;
            if (this.InvokeRequired)
            {
                currentVolume = (int)this.Invoke(function);
            }
            else
            {
                currentVolume = playbackManager.GetVolume();
            }

            if (newValue > currentVolume)
                playbackManager.VolumeUpAPI(newValue - currentVolume);
            else
                playbackManager.VolumeDownAPI(currentVolume - newValue);

            if (this.InvokeRequired)
            {
                // The bar uses a maximum of 100, so it shows newValue as a percentage.
                this.Invoke(_showProgressBarAndLabel, 100, newValue, "Volume:");
            }
            else
            {
                showProgressBarAndLabel(100, newValue, "Volume:");
            }

            logAdd(Log.AcionType.SetVolume, newValue, Log.ActionStage.End, getStateDescription());
        }

        /// <summary>
        /// The experiment start sets the volume through setVolume, so the change is logged and
        /// shown on the bar like a user action.
        /// </summary>
        private void setExperimentInitialVolume()
        {
            setVolume(50);
        }

        /// <summary>
        /// Reads the volume on the UI thread, then raises it by volumeStep. The bar shows current +
        /// step only if that is at most 100 and the old value otherwise, so from 95 it shows 95.
        /// The log records current + step in both cases.
        /// </summary>
        protected virtual void volumeUp()
        {
            Action<double, double, string> _showProgressBarAndLabel = showProgressBarAndLabel;
            Func<int> function = playbackManager.GetVolume;

            int currentVolume;
            if (this.InvokeRequired)
            {
                currentVolume = (int)this.Invoke(function);
            }
            else
            {
                currentVolume = playbackManager.GetVolume();
            }

            logAdd(Log.AcionType.VolumeUp, currentVolume + volumeStep, Log.ActionStage.Start, getStateDescription());
            playbackManager.VolumeUpAPI(volumeStep);

            if (this.InvokeRequired)
            {
                this.Invoke(_showProgressBarAndLabel, 100, currentVolume + volumeStep <= 100 ? currentVolume + volumeStep : currentVolume, "Volume:");
            }
            else
            {
                showProgressBarAndLabel(100, currentVolume + volumeStep <= 100 ? currentVolume + volumeStep : currentVolume, "Volume:");
            }
            logAdd(Log.AcionType.VolumeUp, currentVolume + volumeStep, Log.ActionStage.End, getStateDescription());
        }

        /// <summary>
        /// Works like volumeUp in the other direction. From 5 with a step of 10 the bar shows 5,
        /// while the log records -5.
        /// </summary>
        protected virtual void volumeDown()
        {
            Action<double, double, string> _showProgressBarAndLabel = showProgressBarAndLabel;
            Func<int> function = playbackManager.GetVolume;

            int currentVolume;
            if (this.InvokeRequired)
            {
                currentVolume = (int)this.Invoke(function);
            }
            else
            {
                currentVolume = playbackManager.GetVolume();
            }

            logAdd(Log.AcionType.VolumeDown, currentVolume - volumeStep, Log.ActionStage.Start, getStateDescription());
            playbackManager.VolumeDownAPI(volumeStep);

            if (this.InvokeRequired)
            {
                this.Invoke(_showProgressBarAndLabel, 100, currentVolume - volumeStep >= 0 ? currentVolume - volumeStep : currentVolume, "Volume:");
            }
            else
            {
                showProgressBarAndLabel(100, currentVolume - volumeStep >= 0 ? currentVolume - volumeStep : currentVolume, "Volume:");
            }
            logAdd(Log.AcionType.VolumeDown, currentVolume - volumeStep, Log.ActionStage.End, getStateDescription());
        }
        #endregion

        #region Control of playback time and related functions
        /// <summary>
        /// When called off the UI thread, each value is read through its own Invoke.
        /// </summary>
        private void getCurrentTimeAndDuration(out double currentTime, out double duration)
        {
            Func<double> getCurrentTimeFunction = playbackManager.GetCurrentTime;
            Func<double> getDurationFunction = playbackManager.GetDuration;

            if (this.InvokeRequired)
            {
                currentTime = (double)this.Invoke(getCurrentTimeFunction);
            }
            else
            {
                currentTime = playbackManager.GetCurrentTime();
            }

            if (this.InvokeRequired)
            {
                duration = (double)this.Invoke(getDurationFunction);
            }
            else
            {
                duration = playbackManager.GetDuration();
            }
        }

        /// <summary>
        /// timePercents is a share of the whole duration, not of the current position: 10 on a 200
        /// s video moves back 20 s.
        /// </summary>
        protected virtual void rewind(double timePercents = 10) //podaję w % czasu filmu
        {
            logAdd(Log.AcionType.Rewind, timePercents, Log.ActionStage.Start, getStateDescription());
            double currentTime, duration;
            getCurrentTimeAndDuration(out currentTime, out duration);

            double newTime = timePercents * duration / 100; //konwersja % na s

            // The ended state must be read before the seek, since seeking changes it.
            bool wasVideoEnded = isVideoEnded;
     
            playbackManager.RewindAPI(newTime);

            // An ended video is paused after the seek, so it stays at the new position instead of
            // playing on.
            if (wasVideoEnded) playbackManager.PauseVideoAPI();

            if (this.InvokeRequired)
            {
                Action<double, double, string> _showProgressBarAndLabel = showProgressBarAndLabel;
                // The bar shows the expected new position, clamped at 0: from 15 s, moving back 20
                // s shows 0.
                this.Invoke(_showProgressBarAndLabel, duration, Math.Max(0, currentTime - newTime), "Time:");
            }
            else
            {
                showProgressBarAndLabel(duration, Math.Max(0, currentTime - newTime), "Time:");
            }

            logAdd(Log.AcionType.Rewind, timePercents, Log.ActionStage.End, getStateDescription());
        }

        /// <summary>
        /// Moves forward by timePercent of the duration. The seek is skipped at or past the end,
        /// but the bar is still shown.
        /// </summary>
        protected virtual void fastforward(double timePercent = 10) //podaję w % czasu filmu
        {
            logAdd(Log.AcionType.FastForward, timePercent, Log.ActionStage.Start, getStateDescription());
            double currentTime, duration;
            getCurrentTimeAndDuration(out currentTime, out duration);
            Action<double, double, string> _showProgressBarAndLabel = showProgressBarAndLabel;

            double newTime = timePercent * duration / 100; //konwersja % na s

            if (currentTime < duration)
                playbackManager.FastForwardAPI(newTime);

            if (this.InvokeRequired)
            {
                // The bar position is clamped at the duration: at 190 s plus 20 s on a 200 s
                // video, it shows 200.
                this.Invoke(_showProgressBarAndLabel, duration, Math.Min(duration, currentTime + newTime), "Time:");
            }
            else
            {
                showProgressBarAndLabel(duration, Math.Min(duration, currentTime + newTime), "Time:");
            }
            logAdd(Log.AcionType.FastForward, timePercent, Log.ActionStage.End, getStateDescription());
        }

        /// <summary>
        /// Reaches a position given as a percent of the duration by means of a relative seek. At 50
        /// s of 200 s (25 %), a target of 60 calls fastforward(35), which moves 70 s forward to 120
        /// s; a target of 10 calls rewind(15). Equal percents call rewind(0).
        /// </summary>
        protected void setPlaybackTime(double timePercent)
        {
            logAdd(Log.AcionType.SetPlaybackTime, timePercent, Log.ActionStage.Start, getStateDescription());
            double currentTime, duration;
            getCurrentTimeAndDuration(out currentTime, out duration);
            double currentTimePercent = currentTime * 100 / duration;

            if (timePercent > currentTimePercent)
            {
                fastforward(timePercent - currentTimePercent);
            }
            else
            {
                rewind(currentTimePercent - timePercent);
            }
            logAdd(Log.AcionType.SetPlaybackTime, timePercent, Log.ActionStage.End, getStateDescription());
        }

        #endregion
               
        #region Control of brightness 
        /// <summary>
        /// Logs Start before the support check, so unsupported hardware gets only a Start entry and
        /// a false result. Otherwise it sets the level and shows levelIndex on a bar that runs to
        /// levels - 1.
        /// </summary>
        protected bool setBrightnessLevel(int levelIndex)
        {
            logAdd(Log.AcionType.SetBrightness, levelIndex, Log.ActionStage.Start, getStateDescription());
            if (!brightness.SupportForBrightnessControl) return false;

            Action<double, double, string> _showProgressBarAndLabel = showProgressBarAndLabel;

            // With 11 levels, the bar runs from 0 to 10.
            int maximumLevelIndex = brightness.GetLevelsCount() - 1;
            int currentBrightness = brightness.GetBrightness();
            int currentLevelIndex = brightness.GetLevelIndexFromBrightness(currentBrightness);
            currentLevelIndex = (levelIndex <= maximumLevelIndex && levelIndex >= 0) ? levelIndex : currentLevelIndex;
            brightness.SetBrightnessLevel(levelIndex);

            if (this.InvokeRequired)
            {
                this.Invoke(_showProgressBarAndLabel, maximumLevelIndex, levelIndex, "Brightness:");
            }
            else
            {
                showProgressBarAndLabel(maximumLevelIndex, levelIndex, "Brightness:");
            }
            logAdd(Log.AcionType.SetBrightness, levelIndex, Log.ActionStage.End, getStateDescription());
            return brightness.SupportForBrightnessControl;
        }

        /// <summary>
        /// Picks the middle level by integer division: 11 levels give index 5, and 10 levels give
        /// index 4.
        /// </summary>
        private bool setExperimentInitialBrightness()
        {
            if (!brightness.SupportForBrightnessControl) return false;

            int maximumLevelIndex = brightness.GetLevelsCount() - 1;
            int initialLevel = maximumLevelIndex / 2;
            return setBrightnessLevel(initialLevel);
        }

        /// <summary>
        /// Returns false without logging when brightness control is unsupported. Otherwise it
        /// lowers the level by one step and shows the new index on the bar.
        /// </summary>
        protected virtual bool brightnessDown()
        {
            if (!brightness.SupportForBrightnessControl) return false;

            Action<double, double, string> _showProgressBarAndLabel = showProgressBarAndLabel;
            int maximumLevelIndex = brightness.GetLevelsCount() - 1;
            int currentBrightness = brightness.GetBrightness();
            int currentLevelIndex = brightness.GetLevelIndexFromBrightness(currentBrightness);
            // The index is clamped at 0 here and used for the bar and the log. The level change itself
            // is left to BrightnessDown.
            currentLevelIndex = currentLevelIndex - 1 >= 0 ? currentLevelIndex - 1 : currentLevelIndex;
            logAdd(Log.AcionType.BrightnessDown, currentLevelIndex, Log.ActionStage.Start, getStateDescription());
            brightness.BrightnessDown();

            if (this.InvokeRequired)
            {
                this.Invoke(_showProgressBarAndLabel, maximumLevelIndex, currentLevelIndex, "Brightness:");
            }
            else
            {
                showProgressBarAndLabel(maximumLevelIndex, currentLevelIndex, "Brightness:");
            }

            logAdd(Log.AcionType.BrightnessDown, currentLevelIndex, Log.ActionStage.End, getStateDescription());
            return brightness.SupportForBrightnessControl;
        }

        /// <summary>
        /// Mirrors brightnessDown upward: with 11 levels and the index at 10, the bar and the log
        /// stay at 10.
        /// </summary>
        protected virtual bool brightnessUp()
        {
            if (!brightness.SupportForBrightnessControl) return false;

            Action<double, double, string> _showProgressBarAndLabel = showProgressBarAndLabel;
            int maximumLevelIndex = brightness.GetLevelsCount() - 1;
            int currentBrightness = brightness.GetBrightness();
            int currentLevelIndex = brightness.GetLevelIndexFromBrightness(currentBrightness);
            // The index is clamped at the top level here and used for the bar and the log.
            currentLevelIndex = (currentLevelIndex + 1 <= maximumLevelIndex) ? currentLevelIndex + 1 : currentLevelIndex;
            logAdd(Log.AcionType.BrightnessUp, currentLevelIndex, Log.ActionStage.Start, getStateDescription());


            brightness.BrightnessUp();
            if (this.InvokeRequired)
            {
                this.Invoke(_showProgressBarAndLabel, maximumLevelIndex, currentLevelIndex, "Brightness:");
            }
            else
            {
                showProgressBarAndLabel(maximumLevelIndex, currentLevelIndex, "Brightness:");
            }
            logAdd(Log.AcionType.BrightnessUp, currentLevelIndex, Log.ActionStage.End, getStateDescription());
            return brightness.SupportForBrightnessControl;
        }
        #endregion

        #region Control of related videos
        /// <summary>
        /// Steps back one batch and refills the panels. At batch 0 nothing changes, but both log
        /// entries are still written.
        /// </summary>
        private void previousRelatedVideosBatch(Action<string, int, int> _updateRelatedVideos)
        {
            logAdd(Log.AcionType.RelativePanelUp, 0, Log.ActionStage.Start, getStateDescription());
            if (presentRelatedVideosBatch - 1 >= 0)
            {
                presentRelatedVideosBatch--;
                if (this.InvokeRequired)
                {
                    // updateRelatedVideos refetches the list for the current VideoId before it
                    // shows the earlier slice.
                    this.Invoke(_updateRelatedVideos, YouTubeUrlHelperFunctions.GetFullYouTubeAddress(VideoId), presentRelatedVideosBatch, numberOfRelatedVideos);
                }
                else
                {
                    _updateRelatedVideos(YouTubeUrlHelperFunctions.GetFullYouTubeAddress(VideoId), presentRelatedVideosBatch, numberOfRelatedVideos);
                }
            }
            logAdd(Log.AcionType.RelativePanelUp, 0, Log.ActionStage.End, getStateDescription());
        }

        /// <summary>
        /// Steps forward one batch while below maxRelatedVideosBatch, so with 3 batches the panels
        /// go no further than batch 2.
        /// </summary>
        private void nextRelatedVideosBatch(Action<string, int, int> _updateRelatedVideos)
        {
            logAdd(Log.AcionType.RelativePanelDown, 0, Log.ActionStage.Start, getStateDescription());
            if (presentRelatedVideosBatch + 1 < maxRelatedVideosBatch) //mogę zwiększyć grupę
            {
                presentRelatedVideosBatch++;

                if (this.InvokeRequired)
                {
                    this.Invoke(_updateRelatedVideos, YouTubeUrlHelperFunctions.GetFullYouTubeAddress(VideoId), presentRelatedVideosBatch, numberOfRelatedVideos);
                }
                else
                {
                    _updateRelatedVideos(YouTubeUrlHelperFunctions.GetFullYouTubeAddress(VideoId), presentRelatedVideosBatch, numberOfRelatedVideos);
                }
            }
            logAdd(Log.AcionType.RelativePanelDown, 0, Log.ActionStage.End, getStateDescription());
        }
       
        protected void btnRelatedVideoUp_Click(object sender, EventArgs e)
        {
            previousRelatedVideosBatch(updateRelatedVideos);

        }

        protected void btnRelatedVideoDown_Click(object sender, EventArgs e)
        {
            nextRelatedVideosBatch(updateRelatedVideos);
        }

        /// <summary>
        /// Runs before the focused control sees the key. Escape closes the form and then goes on,
        /// so it still reaches the switch and the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
            }

            if (enableKeyboardControl)
            {
                Action<string, int, int> _updateRelatedVideos = updateRelatedVideos;
                // Keys are grouped by row and by keyboard half. The bottom-left letters rewind and
                // the bottom-right ones fast-forward; the top row lowers or raises brightness; the
                // home row lowers or raises volume. Digits 1 to 5 show the previous batch and 6 to
                // 0 the next. Returning true keeps the key from going further.
                switch (keyData)
                {
                    case Keys.B:
                    case Keys.N:
                    case Keys.M:
                        fastforward(10);
                        return true;
                    case Keys.Z:
                    case Keys.X:
                    case Keys.C:
                    case Keys.V:
                        rewind(10);
                        return true;
                    case Keys.Q:
                    case Keys.W:
                    case Keys.E:
                    case Keys.R:
                    case Keys.T:
                        brightnessDown();
                        return true;
                    case Keys.Y:
                    case Keys.U:
                    case Keys.I:
                    case Keys.O:
                    case Keys.P:
                        brightnessUp();
                        return true;
                    case Keys.A:
                    case Keys.S:
                    case Keys.D:
                    case Keys.F:
                    case Keys.G:
                        volumeDown();
                        return true;
                    case Keys.H:
                    case Keys.J:
                    case Keys.K:
                    case Keys.L:
                        volumeUp();
                        return true;
                    case Keys.Space:
                        playPause();
                        return true;
                    case Keys.D6:
                    case Keys.D7:
                    case Keys.D8:
                    case Keys.D9:
                    case Keys.D0:
                        nextRelatedVideosBatch(_updateRelatedVideos);
                        return true;
                    case Keys.D1:
                    case Keys.D2:
                    case Keys.D3:
                    case Keys.D4:
                    case Keys.D5:
                        previousRelatedVideosBatch(_updateRelatedVideos);
                        return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Control by related video panels ..and helper methods
        //odpala nowy film w playerze youtube
        private void loadNewVideoAndUpdateRelated(int itemsId, int numberOfRelatedVideos)
        {
            // itemsId is an absolute index into the related list, not a panel number. Setting
            // VideoId raises VideoChanged before the video loads.
            VideoId = relatedVideosManager.RelatedVideos.Items[itemsId].Id.VideoId;
            // Reset to batch 0, since the panels will show the start of the new video's list.
            presentRelatedVideosBatch = 0;
            string VIDEOADDRESS = YouTubeUrlHelperFunctions.GetFullYouTubeAddress(relatedVideosManager.RelatedVideos.Items[itemsId].Id.VideoId);
            // A fresh PlaybackHandling on the same browser loads the video, while playbackManager
            // stays in use for later commands.
            PlaybackHandling playbackHandling = new PlaybackHandling(this, webBrowser);
            playbackHandling.LoadVideo(relatedVideosManager.RelatedVideos.Items[itemsId].Id.VideoId);
            //zmienia przyciski related videos
            if (this.InvokeRequired)
            {
                Action<string, int, int> upVideos = updateRelatedVideos;
                this.Invoke(upVideos, VIDEOADDRESS, 0, numberOfRelatedVideos);
            }
            else
            {
                // After a new video the panels reset to batch 0 of its related list.
                updateRelatedVideos(VIDEOADDRESS, 0, numberOfRelatedVideos);
            }
        }
        /// <summary>
        /// Searches for up to 10 results and loads the first. Empty text or no results leaves the
        /// current video and panels as they are.
        /// </summary>
        protected void loadNewVideoAndUpdateRelated(string searchedText)
        {
             if(string.IsNullOrEmpty(searchedText)) return;

            List<SearchResult> relatedVideosList = YouTubeSearch.Search(searchedText, 10);
            if (relatedVideosList == null || relatedVideosList.Count == 0) return;
            string videoId = relatedVideosList[0].Id.VideoId;
            // Setting VideoId raises VideoChanged before the new video is loaded, as for a related video.
            VideoId = videoId;
            presentRelatedVideosBatch = 0;
            string VIDEOADDRESS = YouTubeUrlHelperFunctions.GetFullYouTubeAddress(videoId);
            PlaybackHandling playbackHandling = new PlaybackHandling(this, webBrowser);
            playbackHandling.LoadVideo(videoId);
            //zmienia przyciski related videos
            if (this.InvokeRequired)
            {
                Action<string, int, int> upVideos = updateRelatedVideos;
                this.Invoke(upVideos, VIDEOADDRESS, 0, numberOfRelatedVideos);
            }
            else
            {
                updateRelatedVideos(VIDEOADDRESS, 0, numberOfRelatedVideos);
            }
        }

        /// <summary>
        /// Maps a panel number to its log action and to the list index panel +
        /// RelatedVideosPerScreen * batch. It updates the title, then loads that video and resets
        /// the panels to batch 0; with 4 per screen, panel 2 in batch 1 loads item 6.
        /// </summary>
        private void relatedVideoPanel_Click(int relatedVideoPanelNumber)
        {
            // Numbers outside 0 to 3 leave the action None.
            Log.AcionType action = Log.AcionType.None;
            switch (relatedVideoPanelNumber)
            {
                case 0:
                    action = Log.AcionType.RelativePanel1;
                    break;
                case 1:
                    action = Log.AcionType.RelativePanel2;
                    break;
                case 2:
                    action = Log.AcionType.RelativePanel3;
                    break;
                case 3:
                    action = Log.AcionType.RelativePanel4;
                    break;
            }
            logAdd(action, relatedVideoPanelNumber, Log.ActionStage.Start, getStateDescription());
            if (this.InvokeRequired)
            {
                Action<string> aktTytul = aktualizujTytułFilmu;
                // The title is read from the current list before loadNewVideoAndUpdateRelated
                // refetches the list for the new video, after which the same index would point to
                // a different item.
                this.Invoke(aktTytul, YouTubeUrlHelperFunctions.GetFullYouTubeAddress(
                    relatedVideosManager.RelatedVideos.Items[relatedVideoPanelNumber + GazeInteractionSettings.RelatedVideosPerScreen
                     * presentRelatedVideosBatch].Id.VideoId));
            }
            else
            {
                aktualizujTytułFilmu(YouTubeUrlHelperFunctions.GetFullYouTubeAddress(
                    relatedVideosManager.RelatedVideos.Items[relatedVideoPanelNumber + GazeInteractionSettings.RelatedVideosPerScreen 
                    * presentRelatedVideosBatch].Id.VideoId));
            }
            loadNewVideoAndUpdateRelated(relatedVideoPanelNumber + GazeInteractionSettings.RelatedVideosPerScreen
                     * presentRelatedVideosBatch, numberOfRelatedVideos);
            logAdd(action, relatedVideoPanelNumber, Log.ActionStage.End, getStateDescription());
        }

        protected void relatedVideoPanel1_Click(object sender, EventArgs e)
        {
            relatedVideoPanel_Click(0);
        }

        protected void relatedVideoPanel2_Click(object sender, EventArgs e)
        {
            relatedVideoPanel_Click(1);
        }

        protected void relatedVideoPanel3_Click(object sender, EventArgs e)
        {
            relatedVideoPanel_Click(2);
        }

        protected void relatedVideoPanel4_Click(object sender, EventArgs e)
        {
            // Matches updateRelatedVideos, which leaves a disabled fourth panel unfilled, so
            // clicks on such a panel are ignored.
            if (relatedVideoPanel4.Enabled)
                relatedVideoPanel_Click(3);
        }
        #endregion
        #endregion

        #region HelperExperimentFunctions 
        /// <summary>
        /// Logs each key release with its code, as an End entry only. In experiment mode, F10
        /// resets the volume to 50, F11 plays and F12 pauses.
        /// </summary>
        private void YouTubeVideoForm_KeyUp(object sender, KeyEventArgs e)
        {
            logAdd(Log.AcionType.KeyPress, e.KeyValue, Log.ActionStage.End, getStateDescription() + "; key: " + e.KeyCode.ToString());
            if (experiment)
            {
                switch (e.KeyCode)
                {
                    case Keys.F10://volumeSetting 50% - reset
                        setVolume(50);
                        break;
                    case Keys.F11:
                        play();
                        break;
                    case Keys.F12:
                        pause();
                        break;
                }
            }
        }


        #endregion

        #region Closing the form   
        /// <summary>
        /// Only informs the user while the startup worker runs; e.Cancel is not set, so the form
        /// still closes.
        /// </summary>
        private void YouTubeVideoForm_FormClosing(object sender, FormClosingEventArgs e)
        { 
            if (backgroundWorker.IsBusy)
            {
                MessageBox.Show("Wait till inititiation completes");
            }
        }

        /// <summary>
        /// Logs the close and, in experiment mode, saves the log under the subject's name, showing
        /// any save error in a message box. It then navigates the browser to a blank page.
        /// </summary>
        private void YouTubeVideoForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            logAdd(Log.AcionType.Close, 0, Log.ActionStage.Start, getStateDescription());
            try
            {
                if (experiment)
                {
                    Log.SetSubjectName(experimentSettings.SubjectName);
                    Log.Save();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while saving action logs: " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            webBrowser.Navigate("http://www.player-host.example/yt/blank.html");

        }
        #endregion

        #region State methods

        /// <summary>
        /// Builds a one-line snapshot using the invariant culture, so decimals use a period, for
        /// example "state: 1; current time: 12.5; duration: 200; brightness: 70/11; volume: 50;
        /// &lt;id&gt;; related videos: 0/3". Brightness is the raw value over the level count, not
        /// a level index.
        /// </summary>
        protected string getStateDescription()
        {
            IFormatProvider culture = CultureInfo.InvariantCulture;
            // Before the page has loaded, the state is -2 rather than the result of a player
            // query.
            int state = webBrowserDocumentCompleted ? playbackManager.GetPlayerState() : -2;
            double currentTime, duration;
            getCurrentTimeAndDuration(out currentTime, out duration);
            int currentBrightness = brightness.GetBrightness();
            int levelsCount = brightness.GetLevelsCount();
            int volume = getVolume();

            return "state: " + state + "; current time: " + currentTime.ToString(culture) + "; duration: " + duration.ToString(culture)
                + "; brightness: " + currentBrightness.ToString(culture) + "/" + levelsCount.ToString(culture) + "; volume: " + volume.ToString(culture)
                + "; " + VideoId.ToString(culture) + "; related videos: " + presentRelatedVideosBatch.ToString(culture) + "/" + maxRelatedVideosBatch.ToString(culture);
        }
        #endregion

        /// <summary>
        /// Exposed to COM so the page's script, through the browser's ObjectForScripting, can call
        /// VideoLoaded and VideoEnded.
        /// </summary>
        [ComVisible(true)]
        public class ScriptManager
        {
            private YouTubeVideoForm form;
            private bool isFirstVideoLoaded;

            public ScriptManager(YouTubeVideoForm form)
            {
                this.form = form;
            }

            /// <summary>
            /// Called by the page script once the player is ready. It loads the current VideoId,
            /// fits the player to the screen and refills the panels from batch 0. The startup
            /// worker is started only on the first call, since RunWorkerAsync throws while the
            /// worker is busy and the initial settings should run once.
            /// </summary>
            public void VideoLoaded(string str)
            {
                form.webBrowserDocumentCompleted = true;
                string currentVideoId = form.VideoId;
                form.playbackManager.LoadVideo(currentVideoId);
                Size playerSize = ControlsRescalingHelper.FitPlayerToScreen(768, 1366, 504, 896, form);
                form.playbackManager.ResizePlayer(playerSize.Width, playerSize.Height);
                form.updateRelatedVideos(YouTubeUrlHelperFunctions.GetFullYouTubeAddress(currentVideoId), 0, form.numberOfRelatedVideos);
                if (!isFirstVideoLoaded)
                {
                    isFirstVideoLoaded = true;
                    form.backgroundWorker.RunWorkerAsync();
                }
            }

            /// <summary>
            /// Forwards the script's end notification to the form's VideoEnded event; nothing is
            /// raised when no handler is attached.
            /// </summary>
            public void VideoEnded()
            {
                if (form.VideoEnded != null)
                {
                    form.VideoEnded(this, EventArgs.Empty);
                }
            }
        }

    }
}
