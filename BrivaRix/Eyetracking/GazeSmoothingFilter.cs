using System.Collections.Generic;
using BrivaRix.Geometry;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Moving average of gaze positions. One filter may be shared by several consumers that read the same tracker:
	/// it keeps a history per eye side and takes each sample into it only once, so a sample read by several
	/// consumers is not counted twice. Thread-safe.
	/// </summary>
	public class GazeSmoothingFilter
	{
		private readonly SmoothingType smoothingType;
		private readonly int numberOfSamples;
		private readonly Dictionary<EyeSide, Queue<EyeDataSample>> history = new Dictionary<EyeSide, Queue<EyeDataSample>>();

		public GazeSmoothingFilter(SmoothingType smoothingType, int numberOfSamples)
		{
			this.smoothingType = smoothingType;
			this.numberOfSamples = numberOfSamples;
		}

		/// <summary>
		/// The smoothed position for the sample (the sample's own position when smoothing is None)
		/// </summary>
		public PointF Filter(EyeDataSample sample)
		{
			if (smoothingType == SmoothingType.None || numberOfSamples <= 1)
				return sample.PositionF;

			lock (history)
			{
				Queue<EyeDataSample> samples;
				if (!history.TryGetValue(sample.EyeSide, out samples))
					history[sample.EyeSide] = samples = new Queue<EyeDataSample>();

				// Samples are compared by reference: the tracker makes a new object for each measurement.
				if (!samples.Contains(sample))
				{
					samples.Enqueue(sample);
					if (samples.Count > numberOfSamples)
						samples.Dequeue();
				}

				float x = 0, y = 0;
				foreach (EyeDataSample s in samples)
				{
					x += s.PositionF.X;
					y += s.PositionF.Y;
				}
				return new PointF(x / samples.Count, y / samples.Count);
			}
		}
	}
}
