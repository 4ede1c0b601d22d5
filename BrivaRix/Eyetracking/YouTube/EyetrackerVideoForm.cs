using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BrivaRix.Eyetracking.GazeTextEntry;
using BrivaRix.Eyetracking.YouTube.UI;

namespace BrivaRix.Eyetracking.YouTube
{
	/// <summary>
	/// Base of the gaze-controlled player forms. It follows the eyetracker for the chosen eye, keeps the
	/// gaze-aware regions of the related videos, the paging buttons and the search button, moves the gaze cursor
	/// and, in experiments, records the gaze data.
	/// </summary>
	public class EyetrackerVideoForm : YouTubeVideoForm
	{
		/// <summary>
		/// The dwell-time regions of the form; created when the form is shown
		/// </summary>
		protected GazeDwellTimeControlsManager gazeDwellTimeControlsManager;
		protected IEyetracker et;
		protected EyeSide eyeSide;

		/// <summary>
		/// The current (filtered) gaze position in the client coordinates of the form
		/// </summary>
		protected BrivaRix.Geometry.PointF gazePositionGeometry;

		/// <summary>
		/// Opens the gaze keyboard to search for a video; it takes the place of the fourth related video
		/// </summary>
		protected System.Windows.Forms.Button btnSearch;

		/// <summary>
		/// True while the gaze keyboard opened by the search button is open; the form's own gaze controls do not act then
		/// </summary>
		protected volatile bool gazeKeyboardOpen;

		private GazeSmoothingFilter filter;
		private TimeSpan dwellTime;
		private TimeSpan activationTime;
		private TimeSpan moviesDwellTime;
		private bool gazeCursorVisible;
		private GazeCursor gazeCursor;
		private GazeTextEntrySettings gazeTextEntrySettings;
		private GazeTextEditorSettings gazeTextEditorSettings;
		private IDataRecordingDevice remoteRecordingDevice;
		private SimpleGazeDataRecordingDevice localRecordingDevice;

		public EyetrackerVideoForm(string videoId, IEyetracker et, GazeSmoothingFilter filter, TimeSpan dwellTime, TimeSpan activationTime, TimeSpan moviesDwellTime,
			EyeSide eyeSide, bool gazeCursorVisible, bool searchButtonVisible, int initialSoundVolume, bool enableKeyboardControl,
			GazeTextEntrySettings gazeTextEntrySettings, GazeTextEditorSettings gazeTextEditorSettings, MovEyeExperimentSettings experimentSettings)
			: base(videoId, initialSoundVolume, enableKeyboardControl, experimentSettings)
		{
			this.et = et;
			this.filter = filter;
			this.dwellTime = dwellTime;
			this.activationTime = activationTime;
			this.moviesDwellTime = moviesDwellTime;
			this.eyeSide = eyeSide;
			this.gazeCursorVisible = gazeCursorVisible;
			this.gazeTextEntrySettings = gazeTextEntrySettings;
			this.gazeTextEditorSettings = gazeTextEditorSettings;

			this.btnSearch = new System.Windows.Forms.Button()
			{
				Name = "btnSearch",
				Bounds = this.relatedVideoPanel4.Bounds,
				BackColor = SystemColors.Control,
				FlatStyle = FlatStyle.Flat,
				Font = new Font(this.lbVideoTitle.Font.FontFamily, 20, FontStyle.Bold),
				Text = "Search",
				UseVisualStyleBackColor = false
			};
			this.btnSearch.Click += this.btnSearch_Click;
			this.Controls.Add(this.btnSearch);
			this.btnSearch.Visible = this.btnSearch.Enabled = searchButtonVisible;
			this.relatedVideoPanel4.Visible = this.relatedVideoPanel4.Enabled = !searchButtonVisible;

			this.experimentMessage += this.EyetrackerVideoForm_experimentMessage;
			this.FormClosed += this.EyetrackerVideoForm_FormClosed;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// Regions without a control are given in screen coordinates.
			this.gazeDwellTimeControlsManager = new GazeDwellTimeControlsManager(this.et, this.filter, this.dwellTime, this.activationTime, this.eyeSide, TimeSpan.Zero);
			this.addMoviesRegion(this.relatedVideoPanel1, this.relatedVideoPanel1_Click);
			this.addMoviesRegion(this.relatedVideoPanel2, this.relatedVideoPanel2_Click);
			this.addMoviesRegion(this.relatedVideoPanel3, this.relatedVideoPanel3_Click);
			if (this.relatedVideoPanel4.Enabled)
			{
				this.addMoviesRegion(this.relatedVideoPanel4, this.relatedVideoPanel4_Click);
			}
			this.gazeDwellTimeControlsManager.AddRegion(this.btnRelatedVideoUp, null, true, (regionId, args) => this.btnRelatedVideoUp_Click(this, EventArgs.Empty), null, null, null);
			this.gazeDwellTimeControlsManager.AddRegion(this.btnRelatedVideoDown, null, true, (regionId, args) => this.btnRelatedVideoDown_Click(this, EventArgs.Empty), null, null, null);
			if (this.btnSearch.Enabled)
			{
				this.gazeDwellTimeControlsManager.AddRegion(this.btnSearch, null, false, (regionId, args) => this.btnSearch_Click(this, EventArgs.Empty), null, null, null);
			}

			if (this.gazeCursorVisible)
			{
				// The cursor hides over the video; only its size matters for that.
				this.gazeCursor = new GazeCursor(this.webBrowser.RectangleToScreen(this.webBrowser.ClientRectangle), new Bitmap(32, 32), new Size(32, 32), this, this.Cursor);
			}

			if (this.experiment)
			{
				string message = "";
				this.remoteRecordingDevice = this.et as IDataRecordingDevice;
				if (this.remoteRecordingDevice != null && !this.remoteRecordingDevice.BeginDataRecording(ref message))
				{
					MessageBox.Show("Gaze data recording could not begin: " + message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				if (this.experimentSettings.EnabledLocalGazeDataStoring)
				{
					this.localRecordingDevice = new SimpleGazeDataRecordingDevice();
					this.localRecordingDevice.BeginDataRecording(ref message);
				}
			}
			this.et.AveragedEyeDataUpdated += this.et_AveragedEyeDataUpdated;
		}

		/// <summary>
		/// A related video plays when the gaze has stayed on its tile for the movies dwell time, counted from the
		/// tile's activation; the manager's own dwell time is for the buttons.
		/// </summary>
		private void addMoviesRegion(RelatedVideoPanel panel, EventHandler click)
		{
			var moviesTimer = new Timer() { Interval = (int)Math.Max(1, this.moviesDwellTime.TotalMilliseconds) };
			moviesTimer.Tick += (sender, args) =>
			{
				moviesTimer.Stop();
				click(panel, EventArgs.Empty);
			};
			this.gazeDwellTimeControlsManager.AddRegion(panel, null, false, null,
				(regionId, args) => moviesTimer.Start(),
				(regionId, args) => moviesTimer.Stop(),
				null);
		}

		/// <summary>
		/// Follows the chosen eye through the filter, at each new measurement of the tracker. The gaze cursor is
		/// moved at once, so that a mouse standing in for the tracker is not moved back to an older position.
		/// </summary>
		private void et_AveragedEyeDataUpdated(EyeDataSample averagedSample)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EyeDataUpdatedEventHandler(this.et_AveragedEyeDataUpdated), averagedSample);
				return;
			}

			EyeDataSample sample = this.eyeSide == EyeSide.Left ? this.et.LeftEyeData : this.eyeSide == EyeSide.Right ? this.et.RightEyeData : averagedSample;
			BrivaRix.Geometry.PointF screenPosition = this.filter == null ? sample.PositionF : this.filter.Filter(sample);
			Point clientPosition = this.PointToClient(new Point((int)screenPosition.X, (int)screenPosition.Y));
			this.gazePositionGeometry = new BrivaRix.Geometry.PointF(clientPosition.X, clientPosition.Y);

			if (this.gazeCursor != null)
			{
				this.gazeCursor.Location = new Point((int)screenPosition.X, (int)screenPosition.Y);
			}
			if (this.localRecordingDevice != null)
			{
				this.localRecordingDevice.AddSample(sample);
			}
		}

		/// <summary>
		/// Each logged action's screenshot marks the recorded gaze data.
		/// </summary>
		private void EyetrackerVideoForm_experimentMessage(object sender, ExperimentMessageEventArgs e)
		{
			string message = "";
			if (this.remoteRecordingDevice != null)
			{
				this.remoteRecordingDevice.SetMarker(e.Message, ref message);
			}
			if (this.localRecordingDevice != null)
			{
				this.localRecordingDevice.AddStimuli(e.Message, e.Message);
			}
		}

		private void EyetrackerVideoForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.et.AveragedEyeDataUpdated -= this.et_AveragedEyeDataUpdated;
			string message = "";
			string fileName = "GazeYouTubePlayer " + this.experimentSettings.SubjectName + " " + BrivaRix.DateTimeHelper.CurrentDateTimePathString;
			string description = "Computer: " + Environment.MachineName;
			if (this.remoteRecordingDevice != null)
			{
				this.remoteRecordingDevice.EndDataRecording(ref message);
				if (!this.remoteRecordingDevice.SaveData(Path.Combine(this.experimentSettings.RemoteGazeDataStoringFolder, fileName + ".idf"), this.experimentSettings.SubjectName, description, ref message))
				{
					MessageBox.Show("Error while saving the gaze data: " + message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			if (this.localRecordingDevice != null)
			{
				this.localRecordingDevice.EndDataRecording(ref message);
				this.localRecordingDevice.SaveData(fileName + " gaze data.txt", this.experimentSettings.SubjectName, description);
			}
		}

		/// <summary>
		/// Opens the gaze keyboard; the text typed on it is searched for and the first video found is loaded.
		/// </summary>
		private void btnSearch_Click(object sender, EventArgs e)
		{
			// Only one gaze keyboard can be open at a time.
			if (GazeKeyboardManager.Running) return;

			this.gazeTextEntrySettings.KeyboardSettings.Eyetracker = this.et;
			IGazeKeyboard keyboard = GazeTextEntrySettings.CreateGazeKeyboard(this.gazeTextEntrySettings);
			var keyboardManager = new GazeKeyboardManager(new TextBox(), "Text", keyboard, Screen.FromControl(this),
				this.gazeCursorVisible, false, false, true, this.gazeTextEditorSettings);
			this.setGazeControlsEnabled(false);
			keyboardManager.KeyboardClosed += (_sender, _e) =>
			{
				this.setGazeControlsEnabled(true);
				this.loadNewVideoAndUpdateRelated(keyboardManager.EnteredText);
				this.aktualizujTytułFilmu(YouTubeUrlHelperFunctions.GetFullYouTubeAddress(this.VideoId));
			};
		}

		/// <summary>
		/// Turns the form's own gaze controls off while the gaze keyboard is open, and on again after it closes
		/// </summary>
		protected virtual void setGazeControlsEnabled(bool enabled)
		{
			this.gazeKeyboardOpen = !enabled;
			this.gazeDwellTimeControlsManager.Enabled = enabled;
		}

		/// <summary>
		/// Colours the form and its controls; the system colours are those of the designer.
		/// </summary>
		protected void ApplyColorScheme(UIColorScheme colorScheme)
		{
			if (colorScheme == UIColorScheme.SystemColors) return;

			Color back = colorScheme == UIColorScheme.DarkColors ? Color.FromArgb(24, 24, 24) : Color.White;
			Color fore = colorScheme == UIColorScheme.DarkColors ? Color.Gainsboro : Color.FromArgb(40, 40, 40);
			this.BackColor = back;
			foreach (Control control in this.Controls)
			{
				if (control is WebBrowser) continue;
				control.BackColor = back;
				control.ForeColor = fore;
			}
		}
	}
}
