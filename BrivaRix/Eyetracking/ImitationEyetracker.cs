using System;
using System.Windows.Forms;
using BrivaRix.Geometry;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Eye tracker imitated with the mouse: the gaze is the mouse pointer in screen pixels; an eye
	/// counts as not detected while its mouse button (left, right) is held. Connect starts polling the
	/// pointer on a WinForms timer (AveragedEyeDataUpdated is raised on the UI thread).
	/// </summary>
	public class ImitationEyetracker : IEyetracker
	{
		/// <summary>
		/// Pointer polling interval, about 60 samples per second
		/// </summary>
		private const int pollingIntervalMiliseconds = 16;

		private readonly bool mouseButtonsCloseEyes;
		private readonly bool swapMouseButtons;
		private Timer timer;
		/// <summary>
		/// Left, right and averaged samples of the last reading
		/// </summary>
		private volatile EyeDataSample[] samples;

		/// <param name="mouseButtonsCloseEyes">True: an eye is not detected while its mouse button is held, so blinks can be made</param>
		/// <param name="swapMouseButtons">True: the left button closes the right eye and the right button the left eye</param>
		public ImitationEyetracker(bool mouseButtonsCloseEyes, bool swapMouseButtons)
		{
			this.mouseButtonsCloseEyes = mouseButtonsCloseEyes;
			this.swapMouseButtons = swapMouseButtons;
		}

		public string Name { get { return "Mouse (eye tracker imitation)"; } }

		public bool Connect(EyetrackerConnectionSettings connectionSettings, ref string message)
		{
			if (timer == null)
			{
				timer = new Timer { Interval = pollingIntervalMiliseconds };
				timer.Tick += (sender, e) => readPointer();
				timer.Start();
				readPointer();
			}
			return true;
		}

		public bool Disconnect(ref string message)
		{
			if (timer != null)
				timer.Dispose();
			timer = null;
			return true;
		}

		public EyeDataSample LeftEyeData { get { return samples[0]; } }
		public EyeDataSample RightEyeData { get { return samples[1]; } }
		public EyeDataSample AveragedEyeData { get { return samples[2]; } }
		public event EyeDataUpdatedEventHandler AveragedEyeDataUpdated;
		public bool LeftEyeDetected { get { return !isButtonHeld(swapMouseButtons ? MouseButtons.Right : MouseButtons.Left); } }
		public bool RightEyeDetected { get { return !isButtonHeld(swapMouseButtons ? MouseButtons.Left : MouseButtons.Right); } }
		public PointF LeftEyeOffset { get; set; }
		public PointF RightEyeOffset { get; set; }
		public PointF AveragedEyeOffset { get; set; }

		private bool isButtonHeld(MouseButtons button)
		{
			return mouseButtonsCloseEyes && (Control.MouseButtons & button) != 0;
		}

		private void readPointer()
		{
			System.Drawing.Point pointer = Cursor.Position;
			Func<PointF, PointF> gaze = offset => new PointF(pointer.X + offset.X, pointer.Y + offset.Y);
			var reading = new[]
			{
				new EyeDataSample(gaze(LeftEyeOffset), EyeSide.Left),
				new EyeDataSample(gaze(RightEyeOffset), EyeSide.Right),
				new EyeDataSample(gaze(AveragedEyeOffset), EyeSide.Averaged)
			};
			samples = reading;

			EyeDataUpdatedEventHandler handler = AveragedEyeDataUpdated;
			if (handler != null)
				handler(reading[2]);
		}
	}
}
