/*
 * Lets the user pick the eyetracker, gaze control mode, display, video and experiment options,
 * then opens a full-screen gaze-controlled YouTube player with them. The constructor fills the
 * display list and loads stored values through readSettings. saveSettings writes every control
 * back to the application settings and the text entry settings files; it runs before each launch,
 * after an accepted gesture dialog and when the form closes. btnRun_Click builds and connects an
 * eyetracker, picks one video form class from the playback mode index, shows it modally and
 * disconnects once it closes. cbExperiment_CheckedChanged keeps the experiment-related controls
 * enabled or disabled in step with the two experiment check boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;
using System.IO;

using BrivaRix.Eyetracking.YouTube.UI;
using BrivaRix.Geometry;

namespace BrivaRix.Eyetracking.YouTube
{
	public partial class SettingsForm : Form
	{
		/// <summary>
		/// Profile key passed to the text entry settings load and save calls and to the keyboard
		/// settings dialog.
		/// </summary>
		private string profileName;
		/// <summary>
		/// Replaced by readSettings and by an accepted gesture settings dialog; its Mode is reset
		/// from the playback mode combo before each use.
		/// </summary>
		private GazeGestureSettings gazeGestureSettings = new GazeGestureSettings();
		/// <summary>
		/// Starts as the defaults and is replaced by readSettings or by the keyboard settings
		/// dialog.
		/// </summary>
		private GazeTextEntry.GazeTextEntrySettings gazeTextEntrySettings = GazeTextEntry.GazeTextEntrySettings.Default;
		private GazeTextEntry.GazeTextEditorSettings gazeTextEditorSettings = GazeTextEntry.GazeTextEditorSettings.Default;		
		
		/// <summary>
		/// Creates new settings form.
		/// </summary>
		public SettingsForm()
		{
			// prepares default settings
			this.InitializeComponent();
			// Runs before readSettings so the stored display index can be checked against the
			// filled list.
			this.detectDisplayDevices();

			// Valid starting selections; readSettings overwrites them with stored values.
			this.cbEyeSide.SelectedIndex = 0;
			this.cbPlaybackControlMode.SelectedIndex = 0;
			this.cbColorScheme.SelectedIndex = 0;

			// Appends to the designer text "Version: ".
			this.lbVersion.Text += Application.ProductVersion + " (alfa)";

			// Puts the video ID box 4 pixels right of the address label and stretches it to the
			// search button's right edge; with the designer values the label ends at 451+242=693,
			// so Left is 697 and Width is 708+126-697=137.
			this.tbVideoId.Left = this.lbYouTubeAddress.Right + 4;
			this.tbVideoId.Width = this.btnSearch.Right - tbVideoId.Left;

			this.readSettings();

			// selects display device on which the form is located
			Screen thisScreen = Screen.FromControl(this);
			// Replaces the stored display choice from readSettings with the screen that holds the
			// form's current bounds, defaulting to the first screen if no name matches.
			int thisFormDisplayDeviceIndex = 0;
			for (int i = 0; i < Screen.AllScreens.Length; i++)
			{
				if (Screen.AllScreens[i].DeviceName == thisScreen.DeviceName)
				{
					thisFormDisplayDeviceIndex = i;
					break;
				}
			}
			this.cbDisplayDevice.SelectedIndex = thisFormDisplayDeviceIndex;
		}

		/// <summary>
		/// Writes each control value and the gesture settings into the application settings,
		/// persists them, then saves both text entry settings objects under profileName.
		/// </summary>
		private void saveSettings()
		{
			Properties.Settings settings = Properties.Settings.Default;

			settings.EyetrackerIndex = (int)this.eyetrackerConnectionSettingsPanel.EyetrackerType;
			settings.LocalIpAddress = this.eyetrackerConnectionSettingsPanel.EyetrackerConnectionSettings.ClientIp;
			settings.LocalPortNumber = this.eyetrackerConnectionSettingsPanel.EyetrackerConnectionSettings.ClientPort;
			settings.RemoteIpAddress = this.eyetrackerConnectionSettingsPanel.EyetrackerConnectionSettings.ServerIp;
			settings.RemotePortNumber = this.eyetrackerConnectionSettingsPanel.EyetrackerConnectionSettings.ServerPort;
			settings.DwellTime = this.nudDwellTime.Value;
			settings.MoviesDwellTime = this.nudMoviesDwellTime.Value;
			settings.EyeSideIndex = this.cbEyeSide.SelectedIndex;
			settings.GazeCursorVisible = this.cbGazeCursorVisible.Checked;
			settings.Smoothing = this.cbSmoothing.Checked;
			settings.DisplayDeviceIndex = this.cbDisplayDevice.SelectedIndex;
			settings.PlaybackControlModeIndex = this.cbPlaybackControlMode.SelectedIndex;
			settings.VideoId = this.tbVideoId.Text;
			settings.SoundVolume = this.tbSoundVolume.Value;
			settings.EnableKeyboardControl = this.cbEnableKeyboardControl.Checked;
			settings.SearchButtonVisible = this.cbSearchButtonVisible.Checked;		
			settings.ButtonsOnTop = this.cbButtonsOnTop.Checked;
			settings.BrightnessControlEnabled = this.cbBrightnessControlEnabled.Checked;	
			settings.ColorIcons = this.cbColorIcons.Checked;

			// TimeSpan values are stored as milliseconds and turned back into TimeSpan by
			// readSettings with TimeSpan.FromMilliseconds.
			settings.InitialGestureAnalysisSuppressionTime = gazeGestureSettings.CharacteristicTimes.InitialGestureAnalysisSuppressionTime.TotalMilliseconds;
			settings.PauseDelay = gazeGestureSettings.CharacteristicTimes.PauseDelay.TotalMilliseconds;
			settings.GazeWindTranslationThreshold = gazeGestureSettings.Thresholds.GazeWindTranslationThreshold;
			settings.GazeSoundVolumeTranslationThreshold = gazeGestureSettings.Thresholds.GazeSoundVolumeTranslationThreshold;
			settings.GazeBrightnessTranslationThreshold = gazeGestureSettings.Thresholds.GazeBrightnessTranslationThreshold;
			settings.GazeWindDurationThreshold = gazeGestureSettings.Thresholds.GazeWindDurationThreshold.TotalMilliseconds;
			settings.GazeSoundVolumeDurationThreshold = gazeGestureSettings.Thresholds.GazeSoundVolumeDurationThreshold.TotalMilliseconds;
			settings.GazeBrightnessDurationThreshold = gazeGestureSettings.Thresholds.GazeBrightnessDurationThreshold.TotalMilliseconds;
			settings.EalAngleThreshold = gazeGestureSettings.EnterAndLeaveSettings.AngleThresholdDeg;
			settings.EalMinimalTimeThreshold = gazeGestureSettings.EnterAndLeaveSettings.MinimalTimeThreshold.TotalMilliseconds;
			settings.EalMaximalTimeThreshold = gazeGestureSettings.EnterAndLeaveSettings.MaximalTimeThreshold.TotalMilliseconds;
			settings.BlinkingResetDurationThreshold = gazeGestureSettings.Thresholds.BlinkingResetDurationThreshold.TotalMilliseconds;
			settings.NumberOfBlinksToBeginGestures = gazeGestureSettings.Thresholds.NumberOfBlinksToBeginGestures;

			// experiment
			settings.ExperimentEnabled = this.cbExperiment.Checked;
			settings.ExperimentSetBrightnessTo50Percent = this.cbSetBrightnessTo50Percent.Checked;
			settings.ExperimentRemoteGazeDataStoringFolder = this.tbRemoteGazeDataStoringFolder.Text;
			settings.ExperimentEnabledLocalGazeDataStoring = this.cbEnabledLocalGazeDataStoring.Checked;
			settings.UseDefaultLongVideo = this.cbUseDefaultLongVideo.Checked;

			settings.Save();

			this.gazeTextEntrySettings.Save(this.profileName);
			GazeTextEntry.GazeTextEntrySettingsHelper.Save(this.gazeTextEditorSettings, this.profileName);
		}

		/// <summary>
		/// Maps the playback mode combo index to a gesture level mode in the order of the combo
		/// items: 4 is translation, 5 duration, 6 absolute position.
		/// </summary>
		private GazeGestureSettings.LevelCalculatingMode getGazeGestureLevelCalculatingModeFromControls()
		{
			GazeGestureSettings.LevelCalculatingMode result = GazeGestureSettings.LevelCalculatingMode.NotApplicable;
			switch (this.cbPlaybackControlMode.SelectedIndex)
			{
				case 0:
				case 1:
				case 2:
				case 3:
					result = GazeGestureSettings.LevelCalculatingMode.NotApplicable;
					break;
				case 4:
					result = GazeGestureSettings.LevelCalculatingMode.FromTranslation;
					break;
				case 5:
					result = GazeGestureSettings.LevelCalculatingMode.FromDuration;
					break;
				case 6:
					result = GazeGestureSettings.LevelCalculatingMode.FromPosition;
					break;
				case 7:
				case 8:
				// The one-eye entries and any other index keep NotApplicable.
				case 9:					
					break;
			}

			return result;
		}

		/// <summary>
		/// Returns DwellTime for index 2, EnterAndLeave for index 3 and NotApplicable for every
		/// other index.
		/// </summary>
		private DwellTimeRegionsVideoForm.RegionsControlMode getGazeRegionsControlModeFromControls()
		{
			DwellTimeRegionsVideoForm.RegionsControlMode result = DwellTimeRegionsVideoForm.RegionsControlMode.NotApplicable;
			if (this.cbPlaybackControlMode.SelectedIndex == 2)
			{
				result = DwellTimeRegionsVideoForm.RegionsControlMode.DwellTime;
			}

			if (this.cbPlaybackControlMode.SelectedIndex == 3)
			{
				result = DwellTimeRegionsVideoForm.RegionsControlMode.EnterAndLeave;
			}

			return result;
		}

		/// <summary>
		/// Loads stored values into the controls and rebuilds the gesture and text entry settings,
		/// finishing by re-applying the experiment enablement rules.
		/// </summary>
		private void readSettings()
		{
			Properties.Settings settings = Properties.Settings.Default;

			this.eyetrackerConnectionSettingsPanel.EyetrackerType = (EyetrackerType)settings.EyetrackerIndex;
			this.eyetrackerConnectionSettingsPanel.EyetrackerConnectionSettings.ClientIp = settings.LocalIpAddress;
			this.eyetrackerConnectionSettingsPanel.EyetrackerConnectionSettings.ClientPort = settings.LocalPortNumber;
			this.eyetrackerConnectionSettingsPanel.EyetrackerConnectionSettings.ServerIp = settings.RemoteIpAddress;
			this.eyetrackerConnectionSettingsPanel.EyetrackerConnectionSettings.ServerPort = settings.RemotePortNumber;
			this.nudDwellTime.Value = settings.DwellTime;
			this.nudMoviesDwellTime.Value = settings.MoviesDwellTime;
			this.cbEyeSide.SelectedIndex = settings.EyeSideIndex;
			this.cbGazeCursorVisible.Checked = settings.GazeCursorVisible;
			this.cbSmoothing.Checked = settings.Smoothing;
			// A stored index can be out of range when fewer screens are attached now, e.g. index 2
			// with two screens; the first screen is used then.
			if (settings.DisplayDeviceIndex < this.cbDisplayDevice.Items.Count)
			{
				this.cbDisplayDevice.SelectedIndex = settings.DisplayDeviceIndex;
			}
			else
			{
				this.cbDisplayDevice.SelectedIndex = 0;
			}
			// Must be set before the gesture mode is read from the combo below.
			this.cbPlaybackControlMode.SelectedIndex = settings.PlaybackControlModeIndex;
			this.tbVideoId.Text = settings.VideoId;
			this.tbSoundVolume.Value = settings.SoundVolume;
			this.cbEnableKeyboardControl.Checked = settings.EnableKeyboardControl;
			// Changing Checked here raises cbSearchButtonVisible_CheckedChanged, which also sets
			// the related videos per screen.
			this.cbSearchButtonVisible.Checked = settings.SearchButtonVisible;			
			this.cbBrightnessControlEnabled.Checked = settings.BrightnessControlEnabled;
			this.cbButtonsOnTop.Checked = settings.ButtonsOnTop;
			this.cbColorIcons.Checked = settings.ColorIcons;

			GazeGestureSettings.LevelCalculatingMode currentMode = this.getGazeGestureLevelCalculatingModeFromControls();
			// Builds a new settings object from the stored millisecond and threshold values, with
			// the level mode taken from the playback mode just loaded.
			this.gazeGestureSettings = new GazeGestureSettings(
				new GazeGestureSettings.GazeGesturesCharacteristicTimes()
				{
					InitialGestureAnalysisSuppressionTime = TimeSpan.FromMilliseconds(settings.InitialGestureAnalysisSuppressionTime),
					PauseDelay = TimeSpan.FromMilliseconds(settings.PauseDelay)
				},
				new GazeGestureSettings.GazeGesturesThresholdsSettings()
				{
					GazeWindTranslationThreshold = settings.GazeWindTranslationThreshold,
					GazeSoundVolumeTranslationThreshold = settings.GazeSoundVolumeTranslationThreshold,
					GazeBrightnessTranslationThreshold = settings.GazeBrightnessTranslationThreshold,

					GazeWindDurationThreshold = TimeSpan.FromMilliseconds(settings.GazeWindDurationThreshold),
					GazeSoundVolumeDurationThreshold = TimeSpan.FromMilliseconds(settings.GazeSoundVolumeDurationThreshold),
					GazeBrightnessDurationThreshold = TimeSpan.FromMilliseconds(settings.GazeBrightnessDurationThreshold),
					BlinkingResetDurationThreshold = TimeSpan.FromMilliseconds(settings.BlinkingResetDurationThreshold),
					NumberOfBlinksToBeginGestures = settings.NumberOfBlinksToBeginGestures
				},
				currentMode,
				new GazeEnterAndLeaveSettings()
				{
					AngleThresholdDeg = settings.EalAngleThreshold,
					MinimalTimeThreshold = TimeSpan.FromMilliseconds(settings.EalMinimalTimeThreshold),
					MaximalTimeThreshold = TimeSpan.FromMilliseconds(settings.EalMaximalTimeThreshold)
				});

			// In the designer no profile files are read; the defaults are used instead.
			if (!this.DesignMode)
			{
				this.gazeTextEntrySettings = GazeTextEntry.GazeTextEntrySettings.Load(this.profileName);
				// A null load result falls back to the defaults.
				if (this.gazeTextEntrySettings == null)
				{
					this.gazeTextEntrySettings = GazeTextEntry.GazeTextEntrySettings.Default;
				}

				this.gazeTextEditorSettings = GazeTextEntry.GazeTextEntrySettingsHelper.LoadGazeTextEditorSettings(this.profileName);
				if (this.gazeTextEditorSettings == null)
				{
					this.gazeTextEditorSettings = GazeTextEntry.GazeTextEditorSettings.Default;
				}
			}
			else
			{
				this.gazeTextEntrySettings = GazeTextEntry.GazeTextEntrySettings.Default;
				this.gazeTextEditorSettings = GazeTextEntry.GazeTextEditorSettings.Default;
			}

			// experiment
			this.cbExperiment.Checked = settings.ExperimentEnabled;
			this.cbSetBrightnessTo50Percent.Checked = settings.ExperimentSetBrightnessTo50Percent;
			this.tbRemoteGazeDataStoringFolder.Text = settings.ExperimentRemoteGazeDataStoringFolder;
			this.cbEnabledLocalGazeDataStoring.Checked = settings.ExperimentEnabledLocalGazeDataStoring;
			this.cbUseDefaultLongVideo.Checked = settings.UseDefaultLongVideo;			

			// Called explicitly because setting Checked to its current value raises no event, and
			// an event raised at cbExperiment.Checked would still see the old value of
			// cbUseDefaultLongVideo.
			this.cbExperiment_CheckedChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Adds device names to list of available display devices.
		/// </summary>
		private void detectDisplayDevices()
		{
			// Each item is the device name plus its working area, in Screen.AllScreens order, so a
			// selected index later picks the matching screen in btnRun_Click.
			var deviceNames = from ekran in Screen.AllScreens
							  select ekran.DeviceName + " " + ekran.WorkingArea.ToString();

			this.cbDisplayDevice.Items.Clear();
			this.cbDisplayDevice.Items.AddRange(deviceNames.ToArray());
			this.cbDisplayDevice.SelectedIndex = 0;
		}

		/// <summary>
		/// Moves any form to screen and maximizes.
		/// </summary>
		private void moveFormToScreen(Form form, Screen screen)
		{
			// Manual start position makes Windows honour Left and Top, so the form maximizes on
			// the given screen rather than the default one.
			form.StartPosition = FormStartPosition.Manual;
			form.Left = screen.Bounds.Left;
			form.Top = screen.Bounds.Top;
			form.Width = screen.Bounds.Width;
			form.Height = screen.Bounds.Height;
			form.WindowState = FormWindowState.Maximized;
		}

		/// <summary>
		/// Writes one line per application setting as "Name: current (default)", e.g. DwellTime
		/// with current value 800 gives "DwellTime: 800 (" followed by its default and ")".
		/// </summary>
		private void exportSettingsToTextFile()
		{
			List<string> lines = new List<string>(Properties.Settings.Default.Properties.Count);
			
			foreach (SettingsProperty property in Properties.Settings.Default.Properties)
			{
				string name = property.Name;
				// The current value is read by reflection from the property with the same name on
				// the settings object.
				object value = Properties.Settings.Default.GetType().GetProperty(property.Name).GetValue(Properties.Settings.Default);
				string defaultValue = Convert.ToString(property.DefaultValue);
				lines.Add(name + ": " + value.ToString() + " (" + defaultValue + ")");
			}

			// The relative path puts the file in the current working directory; the subject name
			// becomes part of the file name.
			File.WriteAllLines("GazeYouTubePlayer " + this.tbSubjectName.Text + " Settings " + BrivaRix.DateTimeHelper.CurrentDateTimePathString + ".txt", lines);
		}

		/// <summary>
		/// Returns false if the subject name holds any character that is invalid in a file name; an
		/// empty name passes.
		/// </summary>
		private bool isProperSubjectName()
		{
			string subjectname = this.tbSubjectName.Text;

			foreach (char item in Path.GetInvalidFileNameChars())
			{
				if (subjectname.Contains(item))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Validates experiment input, saves and optionally exports settings, connects the
		/// eyetracker, shows the chosen video form modally and disconnects once it closes.
		/// </summary>
		private void btnRun_Click(object sender, EventArgs e)
		{
			if(this.cbExperiment.Checked)
			{
				MessageBox.Show("Running in an experiment mode", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				// A blank subject name stops the run before anything is saved.
				if(string.IsNullOrWhiteSpace(this.tbSubjectName.Text))
				{
					MessageBox.Show("Enter subject's name first", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if(!isProperSubjectName())
				{
					MessageBox.Show("Incorrect subject's name (it will be part of the filename). Please correct", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			
			// Saving comes before the eyetracker connects, so values entered here are kept even if
			// the connection fails later.
			this.saveSettings();

			if (this.cbExperiment.Checked)
			{
				this.exportSettingsToTextFile();
			}

			// Past a fixed calendar cutoff the run stops here, after settings were saved and
			// exported.
			if(DateTime.Now > new DateTime(2020, 6, 23))
			{
				MessageBox.Show("Trial version expired.\nContact: contact@vendor.example to get full version", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			#region Eyetracker initialization

			IEyetracker eyetracker = null;
			switch (this.eyetrackerConnectionSettingsPanel.EyetrackerType)
			{
				// Mouse and any unlisted type fall back to the imitation eyetracker.
				case EyetrackerType.Mouse:
				default:
					eyetracker = new ImitationEyetracker(true, false);
					break;
				case EyetrackerType.SMI:
					eyetracker = new SMIEyetracker();
					break;
				case EyetrackerType.OpenEyeGaze:
					// Uses the size of the screen holding this settings form.
					Screen thisScreen = Screen.FromControl(this);
					eyetracker = new OpenEyeGazeEyetracker(thisScreen.Bounds.Width, thisScreen.Bounds.Height, true, true, true, 10, 100);
					break;
				case EyetrackerType.TheEyeTribe:
					eyetracker = new TheEyeTribeEyetracker();
					break;
				case EyetrackerType.TobiiEyeX:
					eyetracker = new TobiiEyeXEyetracker(true);
					break;
			}

			// The same offset from the two numeric boxes is applied to the left, right and
			// averaged gaze.
			PointF gazeOffset = new PointF((float)this.nudGazeOffsetX.Value, (float)this.nudGazeOffsetY.Value);
			eyetracker.LeftEyeOffset = gazeOffset;
			eyetracker.RightEyeOffset = gazeOffset;
			eyetracker.AveragedEyeOffset = gazeOffset;

			// For a TobiiEyetracker only the third eye side entry, "Averaged or best eye", is
			// accepted.
			if (eyetracker is TobiiEyetracker && (this.cbEyeSide.SelectedIndex != 2))
			{
				MessageBox.Show("Eyetracker " + eyetracker.Name + " does not allow to use selected eye side. Use average or best", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			var filter = new GazeSmoothingFilter(
				this.cbSmoothing.Checked ? SmoothingType.SimpleMoving : SmoothingType.None,
				10);
			string errorMsg = "";
			// On failure the tracker fills errorMsg, which is shown before returning.
			if (!eyetracker.Connect(this.eyetrackerConnectionSettingsPanel.EyetrackerConnectionSettings, ref errorMsg))
			{
				MessageBox.Show(errorMsg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			#endregion

			UIColorScheme scheme;
			switch (this.cbColorScheme.SelectedIndex)
			{
				// Index 0 and any unexpected index use the system colors.
				case 0:
				default:
					scheme = UIColorScheme.SystemColors;
					break;
				case 1:
					scheme = UIColorScheme.LightColors;
					break;
				case 2:
					scheme = UIColorScheme.DarkColors;
					break;
			}

			// Snapshot of the experiment controls handed to the video form.
			var experimentSettings = new MovEyeExperimentSettings()
			{
				Enabled = cbExperiment.Checked,
				SetBrightnessTo50Percent = cbSetBrightnessTo50Percent.Checked,
				RemoteGazeDataStoringFolder = tbRemoteGazeDataStoringFolder.Text,
				EnabledLocalGazeDataStoring = cbEnabledLocalGazeDataStoring.Checked,
				SubjectName = tbSubjectName.Text
			};

			var videoId = this.tbVideoId.Text;
			YouTubeVideoForm form = null;

			TimeSpan initialSeekTime = TimeSpan.Zero;
			// The index follows the order of the playback mode combo items; each branch passes the
			// shared values plus its own extras.
			switch (this.cbPlaybackControlMode.SelectedIndex)
			{
				#region Gaze-aware buttons

				case 0: // gaze-aware dwell-time buttons
					form = new DwellTimeButtonsVideoForm(videoId,
						eyetracker,
						filter,
						TimeSpan.FromMilliseconds((double)this.nudDwellTime.Value),
						initialSeekTime,
						TimeSpan.FromMilliseconds((double)this.nudMoviesDwellTime.Value),
						(EyeSide)this.cbEyeSide.SelectedIndex,
						this.cbGazeCursorVisible.Checked,
						scheme,
						this.cbBrightnessControlEnabled.Checked,
						this.cbSearchButtonVisible.Checked,
						this.tbSoundVolume.Value,
						this.cbEnableKeyboardControl.Checked,
						this.gazeTextEntrySettings,
						this.gazeTextEditorSettings,
						cbButtonsOnTop.Checked,
						cbColorIcons.Checked,
						experimentSettings);
					break;

				case 1: // gaze-aware fixation buttons
					GazeRuntimeAnalysis.GazeEventsRuntimeAnalysisSettings gazeEventsSettings =
						GazeRuntimeAnalysis.GazeEventsRuntimeAnalysisSettings.Default;
					double minimalMeasurementsDensity = 100.0; // measurements per second during fixation
					// Fixation analysis starts with no suppression period.
					TimeSpan initialFixationSuppressionTime = TimeSpan.Zero;
					form = new FixationButtonsVideoForm(videoId,
						eyetracker,
						filter,
						TimeSpan.FromMilliseconds((double)this.nudDwellTime.Value),
						initialSeekTime,
						TimeSpan.FromMilliseconds((double)this.nudMoviesDwellTime.Value),
						(EyeSide)this.cbEyeSide.SelectedIndex,
						gazeEventsSettings,
						minimalMeasurementsDensity,
						initialFixationSuppressionTime,
						this.cbGazeCursorVisible.Checked,
						scheme,
						this.cbBrightnessControlEnabled.Checked,
						this.cbSearchButtonVisible.Checked,
						this.tbSoundVolume.Value,
						this.cbEnableKeyboardControl.Checked,
						this.gazeTextEntrySettings,
						this.gazeTextEditorSettings,
						cbButtonsOnTop.Checked,
						cbColorIcons.Checked,
						experimentSettings);
					break;

				case 2: // gaze-aware regions (dwell-time)
				case 3: // gaze-aware regions (enter and leave)
					// Index 2 yields dwell-time regions, index 3 enter-and-leave regions.
					DwellTimeRegionsVideoForm.RegionsControlMode regionsMode = this.getGazeRegionsControlModeFromControls();
					form = new DwellTimeRegionsVideoForm(videoId,
						eyetracker,
						filter,
						regionsMode,
						TimeSpan.FromMilliseconds((double)this.nudDwellTime.Value),
						initialSeekTime,
						TimeSpan.FromMilliseconds((double)this.nudMoviesDwellTime.Value),
						this.gazeGestureSettings.EnterAndLeaveSettings,
						(EyeSide)this.cbEyeSide.SelectedIndex,
						this.cbGazeCursorVisible.Checked,						
						scheme,
						this.cbSearchButtonVisible.Checked,
						this.tbSoundVolume.Value,
						this.cbEnableKeyboardControl.Checked,
						this.gazeTextEntrySettings,
						this.gazeTextEditorSettings,
						cbButtonsOnTop.Checked,
						cbColorIcons.Checked,
						experimentSettings);
					break;

				#endregion

				#region Gaze gestures

				case 4:
				case 5:
				case 6:
					// Refreshes Mode because the combo may have changed since readSettings built
					// the gesture settings.
					this.gazeGestureSettings.Mode = this.getGazeGestureLevelCalculatingModeFromControls();
					form = new GesturesVideoForm(videoId,
						eyetracker,
						filter,
						TimeSpan.FromMilliseconds((double)this.nudDwellTime.Value),
						initialSeekTime,
						TimeSpan.FromMilliseconds((double)this.nudMoviesDwellTime.Value),
						(EyeSide)this.cbEyeSide.SelectedIndex,
						this.cbGazeCursorVisible.Checked,							
						this.gazeGestureSettings,
						scheme,
						this.cbSearchButtonVisible.Checked,
						this.tbSoundVolume.Value,
						this.cbEnableKeyboardControl.Checked,
						this.gazeTextEntrySettings,
						this.gazeTextEditorSettings,
						this.cbButtonsOnTop.Checked,
						experimentSettings);
					break;

				#endregion
				#region One-eye gaze gestures

				case 7:					
				case 8:
				case 9:
					// For indices 7 to 9 the helper returns NotApplicable.
					this.gazeGestureSettings.Mode = this.getGazeGestureLevelCalculatingModeFromControls();
					form = new OneEyeGesturesVideoForm(videoId,
						eyetracker,
						filter,
						TimeSpan.FromMilliseconds((double)this.nudDwellTime.Value),
						initialSeekTime,
						TimeSpan.FromMilliseconds((double)this.nudMoviesDwellTime.Value),
						(EyeSide)this.cbEyeSide.SelectedIndex,
						this.cbGazeCursorVisible.Checked,							
						this.gazeGestureSettings,
						scheme,
						this.cbSearchButtonVisible.Checked,
						this.tbSoundVolume.Value,
						this.cbEnableKeyboardControl.Checked,
						this.gazeTextEntrySettings,
						this.gazeTextEditorSettings,
						experimentSettings);
					break;

				#endregion
			}

			// Lets the settings form follow the video chosen inside the player.
			form.VideoChanged += form_VideoChanged;

			this.moveFormToScreen(form, Screen.AllScreens[this.cbDisplayDevice.SelectedIndex]);
			// Blocks until the video form closes; the tracker stays connected for that whole time.
			form.ShowDialog();
			form = null;

			// Disconnect runs after the player closes, reusing errorMsg for any message.
			eyetracker.Disconnect(ref errorMsg);
			eyetracker = null;			
		}

		/// <summary>
		/// Copies the new video ID into the box, so the next run and the next save start from it;
		/// in experiment mode the ID stays fixed.
		/// </summary>
		private void form_VideoChanged(object sender, YouTubeVideoForm.YouTubeVideoChangedEventArgs e)
		{
			if (!this.cbExperiment.Checked)
			{
				this.tbVideoId.Text = e.VideoId;
			}
		}

		private void btnAbout_Click(object sender, EventArgs e)
		{
			AboutForm form = new AboutForm();
			form.ShowDialog();
		}

		/// <summary>
		/// Persists the current control values whenever the form closes.
		/// </summary>
		private void SettingsForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.saveSettings();
		}

		private void btnGazeGesturesSettings_Click(object sender, EventArgs e)
		{
			// Syncs the mode with the playback combo so the dialog opens with the current mode.
			this.gazeGestureSettings.Mode = this.getGazeGestureLevelCalculatingModeFromControls();

			var form = new GazeControlSettingsForm(this.gazeGestureSettings);
			// Only an OK result replaces the settings, and they are saved at once; cancelling
			// keeps the previous object.
			if (form.ShowDialog() == DialogResult.OK)
			{
				this.gazeGestureSettings = form.GazeGestureSettings;
				this.saveSettings();
			}
		}

		/// <summary>
		/// Shared by the experiment and default long video check boxes, and called directly by
		/// readSettings.
		/// </summary>
		private void cbExperiment_CheckedChanged(object sender, EventArgs e)
		{
			// Search and the video ID stay editable unless both experiment and default long video
			// are checked; e.g. experiment on with long video off leaves them enabled.
			this.tbSearchKeywords.Enabled = !cbExperiment.Checked || !cbUseDefaultLongVideo.Checked;
			this.btnSearch.Enabled = this.tbSearchKeywords.Enabled;
			this.tbVideoId.Enabled = this.tbSearchKeywords.Enabled;

			if(cbExperiment.Checked && cbUseDefaultLongVideo.Checked)
			{
				// Forces the default long video ID while both boxes are checked.
				this.tbVideoId.Text = "j4XpSxP6wfE";
			}

			this.cbSearchButtonVisible.Enabled = !cbExperiment.Checked;
			if (cbExperiment.Checked)
			{
				// Unchecking raises cbSearchButtonVisible_CheckedChanged, which disables keyboard
				// settings and switches to four related videos.
				this.cbSearchButtonVisible.Checked = false;
			}

			// Experiment mode fixes the sound volume, and the experiment-only controls are
			// editable only in that mode.
			this.tbSoundVolume.Enabled = !cbExperiment.Checked;
			this.cbSetBrightnessTo50Percent.Enabled = cbExperiment.Checked;			
			this.tbRemoteGazeDataStoringFolder.Enabled = cbExperiment.Checked;			
			this.cbEnabledLocalGazeDataStoring.Enabled = cbExperiment.Checked;
			this.cbUseDefaultLongVideo.Enabled = cbExperiment.Checked;
			this.tbSubjectName.Enabled = cbExperiment.Checked;
		}

		/// <summary>
		/// Runs the search synchronously under a wait cursor and takes the first result's video ID;
		/// a null or empty result leaves the ID unchanged.
		/// </summary>
		private void btnSearch_Click(object sender, EventArgs e)
		{
			Cursor previousCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			var result = YouTubeSearch.Search(this.tbSearchKeywords.Text, 4);
			if (result != null && result.Count > 0)
			{
				this.tbVideoId.Text = result[0].Id.VideoId;
			}

			this.Cursor = previousCursor;
		}

		/// <summary>
		/// The dialog's settings are taken whatever its result; they reach disk only at the next
		/// saveSettings call.
		/// </summary>
		private void btnKeyboardSettings_Click(object sender, EventArgs e)
		{
			var form = new GazeTextEntry.GazeTextEntrySettingsForm(this.gazeTextEntrySettings, this.gazeTextEditorSettings, this.profileName, false);
			form.ShowDialog();

			this.gazeTextEntrySettings = form.Settings;
			this.gazeTextEditorSettings = form.EditorSettings;
		}

		/// <summary>
		/// Sets the shared static count of related videos per screen, 3 with the search button
		/// shown and 4 without, and enables keyboard settings only when search is visible.
		/// </summary>
		private void cbSearchButtonVisible_CheckedChanged(object sender, EventArgs e)
		{
			if (this.cbSearchButtonVisible.Checked)
			{
				this.btnKeyboardSettings.Enabled = true;
				GazeInteractionSettings.RelatedVideosPerScreen = 3;
			}
			else
			{
				this.btnKeyboardSettings.Enabled = false;
				GazeInteractionSettings.RelatedVideosPerScreen = 4;
			}
		}

		private void tbSubjectName_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void tbSubjectName_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Leaving Handled false lets the text box process the key normally.
			e.Handled = false;
		}

		private void tbSubjectName_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
		}
	}
}
