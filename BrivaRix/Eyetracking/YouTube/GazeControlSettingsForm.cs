/*
 * Builds a modal dialog that shows each time, threshold and enter-and-leave value of a
 * GazeGestureSettings object in a NumericUpDown and, on OK, replaces the GazeGestureSettings
 * property with a new object made from those controls. The constructor fills a two-column
 * TableLayoutPanel through addRow, one label and one spin box per row, and ends it with the OK and
 * Cancel buttons. Times are TimeSpan values in the settings and millisecond numbers in the
 * controls; the level mode and the angle algorithm are copied through unchanged. Callers read
 * GazeGestureSettings after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.YouTube
{
	/// <summary>
	/// Dialog that edits the gaze gesture settings: the characteristic times, the thresholds and the
	/// enter-and-leave settings. Times are in milliseconds, translations in pixels. The level mode is kept.
	/// </summary>
	public class GazeControlSettingsForm : Form
	{
		/// <summary>
		/// One spin box per edited value; btnOk_Click reads them back by field, so a new value
		/// needs a field here, an addRow call and an entry in that handler's initializers.
		/// </summary>
		private NumericUpDown nudInitialGestureAnalysisSuppressionTime, nudPauseDelay,
			nudGazeWindTranslationThreshold, nudGazeSoundVolumeTranslationThreshold, nudGazeBrightnessTranslationThreshold,
			nudGazeWindDurationThreshold, nudGazeSoundVolumeDurationThreshold, nudGazeBrightnessDurationThreshold,
			nudBlinkingResetDurationThreshold, nudNumberOfBlinksToBeginGestures,
			nudEalAngleThreshold, nudEalMinimalTimeThreshold, nudEalMaximalTimeThreshold;
		/// <summary>
		/// With two columns the panel places controls left to right, so each label and its spin box
		/// share a row; adding one extra control anywhere would shift every later pair.
		/// </summary>
		private TableLayoutPanel table = new TableLayoutPanel() { ColumnCount = 2, AutoSize = true, Location = new Point(12, 12) };

		/// <summary>
		/// The edited settings: a new object once the dialog is closed with OK, the given one before
		/// </summary>
		public GazeGestureSettings GazeGestureSettings { get; private set; }

		public GazeControlSettingsForm(GazeGestureSettings gazeGestureSettings)
		{
			// Left as is until OK, so closing with Cancel or Escape hands back the caller's own
			// object.
			this.GazeGestureSettings = gazeGestureSettings;
			GazeGestureSettings.GazeGesturesThresholdsSettings thresholds = gazeGestureSettings.Thresholds;
			GazeEnterAndLeaveSettings enterAndLeave = gazeGestureSettings.EnterAndLeaveSettings;

			// Rows appear in call order. Each time is shown as TotalMilliseconds, e.g. a 5 second
			// TimeSpan becomes 5000, and 60000 caps it at one minute.
			this.nudInitialGestureAnalysisSuppressionTime = this.addRow("Initial gesture analysis suppression time (ms):", gazeGestureSettings.CharacteristicTimes.InitialGestureAnalysisSuppressionTime.TotalMilliseconds, 60000);
			this.nudPauseDelay = this.addRow("Pause delay (ms):", gazeGestureSettings.CharacteristicTimes.PauseDelay.TotalMilliseconds, 60000);
			this.nudGazeWindTranslationThreshold = this.addRow("Wind translation threshold (px):", thresholds.GazeWindTranslationThreshold, 5000);
			this.nudGazeSoundVolumeTranslationThreshold = this.addRow("Sound volume translation threshold (px):", thresholds.GazeSoundVolumeTranslationThreshold, 5000);
			this.nudGazeBrightnessTranslationThreshold = this.addRow("Brightness translation threshold (px):", thresholds.GazeBrightnessTranslationThreshold, 5000);
			this.nudGazeWindDurationThreshold = this.addRow("Wind duration threshold (ms):", thresholds.GazeWindDurationThreshold.TotalMilliseconds, 60000);
			this.nudGazeSoundVolumeDurationThreshold = this.addRow("Sound volume duration threshold (ms):", thresholds.GazeSoundVolumeDurationThreshold.TotalMilliseconds, 60000);
			this.nudGazeBrightnessDurationThreshold = this.addRow("Brightness duration threshold (ms):", thresholds.GazeBrightnessDurationThreshold.TotalMilliseconds, 60000);
			this.nudBlinkingResetDurationThreshold = this.addRow("Blinking reset duration threshold (ms):", thresholds.BlinkingResetDurationThreshold.TotalMilliseconds, 60000);
			this.nudNumberOfBlinksToBeginGestures = this.addRow("Number of blinks to begin gestures:", thresholds.NumberOfBlinksToBeginGestures, 10);
			this.nudEalAngleThreshold = this.addRow("Enter and leave angle threshold (deg):", enterAndLeave.AngleThresholdDeg, 180);
			this.nudEalMinimalTimeThreshold = this.addRow("Enter and leave minimal time (ms):", enterAndLeave.MinimalTimeThreshold.TotalMilliseconds, 60000);
			this.nudEalMaximalTimeThreshold = this.addRow("Enter and leave maximal time (ms):", enterAndLeave.MaximalTimeThreshold.TotalMilliseconds, 60000);

			var btnOk = new Button() { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(90, 30) };
			var btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(90, 30) };
			// DialogResult.OK closes the dialog, but this Click handler runs first, so
			// GazeGestureSettings is replaced before ShowDialog returns; AcceptButton makes Enter
			// click this button too.
			btnOk.Click += this.btnOk_Click;
			this.table.Controls.Add(btnOk);
			this.table.Controls.Add(btnCancel);

			this.Text = "Gaze gestures settings";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			// With AutoSize and GrowAndShrink the form fits its content; this right and bottom
			// padding mirrors the table's 12 px offset from the top-left corner.
			this.Padding = new Padding(0, 0, 12, 12);
			this.Controls.Add(this.table);
			this.AcceptButton = btnOk;
			// Escape clicks Cancel, whose DialogResult closes the dialog without running
			// btnOk_Click.
			this.CancelButton = btnCancel;
		}

		/// <summary>
		/// Appends one label-and-spin-box row and returns the spin box. The value must lie between
		/// 0, the default Minimum, and maximum, or setting Value throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private NumericUpDown addRow(string text, double value, int maximum)
		{
			this.table.Controls.Add(new Label() { Text = text, AutoSize = true, Anchor = AnchorStyles.Left });
			// Maximum is set before Value because the default Maximum is 100: a 200 px threshold
			// set first would throw.
			var nud = new NumericUpDown() { Maximum = maximum, Value = (decimal)value, Width = 100 };
			this.table.Controls.Add(nud);
			return nud;
		}

		/// <summary>
		/// A new settings object is built, since the times and the enter-and-leave settings cannot be set on
		/// the old one.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			// The constructor's arguments are evaluated before the assignment, so Mode and
			// AngleCalculatingAlgorithm are still read from the previous settings object. The
			// (int) casts drop any fraction of the decimal values, e.g. 12.7 becomes 12.
			this.GazeGestureSettings = new GazeGestureSettings(
				new GazeGestureSettings.GazeGesturesCharacteristicTimes()
				{
					InitialGestureAnalysisSuppressionTime = TimeSpan.FromMilliseconds((double)this.nudInitialGestureAnalysisSuppressionTime.Value),
					PauseDelay = TimeSpan.FromMilliseconds((double)this.nudPauseDelay.Value)
				},
				new GazeGestureSettings.GazeGesturesThresholdsSettings()
				{
					GazeWindTranslationThreshold = (int)this.nudGazeWindTranslationThreshold.Value,
					GazeSoundVolumeTranslationThreshold = (int)this.nudGazeSoundVolumeTranslationThreshold.Value,
					GazeBrightnessTranslationThreshold = (int)this.nudGazeBrightnessTranslationThreshold.Value,
					GazeWindDurationThreshold = TimeSpan.FromMilliseconds((double)this.nudGazeWindDurationThreshold.Value),
					GazeSoundVolumeDurationThreshold = TimeSpan.FromMilliseconds((double)this.nudGazeSoundVolumeDurationThreshold.Value),
					GazeBrightnessDurationThreshold = TimeSpan.FromMilliseconds((double)this.nudGazeBrightnessDurationThreshold.Value),
					BlinkingResetDurationThreshold = TimeSpan.FromMilliseconds((double)this.nudBlinkingResetDurationThreshold.Value),
					NumberOfBlinksToBeginGestures = (int)this.nudNumberOfBlinksToBeginGestures.Value
				},
				this.GazeGestureSettings.Mode,
				new GazeEnterAndLeaveSettings()
				{
					AngleCalculatingAlgorithm = this.GazeGestureSettings.EnterAndLeaveSettings.AngleCalculatingAlgorithm,
					AngleThresholdDeg = (double)this.nudEalAngleThreshold.Value,
					MinimalTimeThreshold = TimeSpan.FromMilliseconds((double)this.nudEalMinimalTimeThreshold.Value),
					MaximalTimeThreshold = TimeSpan.FromMilliseconds((double)this.nudEalMaximalTimeThreshold.Value)
				});
		}
	}
}
