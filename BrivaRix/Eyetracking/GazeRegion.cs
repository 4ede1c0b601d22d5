using System.Collections.Generic;
using System.Windows.Forms;
using BrivaRix.Geometry;
using BrivaRix.Geometry.WindowsForms;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// One region of a region manager. Its shape is in the client coordinates of its reference control
	/// (a control region: the control's parent; otherwise the manager's container), or in screen
	/// coordinates when there is none. A control region without a shape is the control's bounds.
	/// </summary>
	internal class GazeRegion
	{
		public int Id;
		public readonly Control Control;
		public IShape Shape;
		public volatile bool Suspended;
		private readonly Control container;

		public GazeRegion(Control control, IShape shape, Control container)
		{
			Control = control;
			Shape = shape;
			this.container = container;
		}

		public Control Reference
		{
			get { return Control != null ? Control.Parent : container; }
		}

		public IShape CurrentShape
		{
			get { return Shape ?? Control.Bounds.ToBrivaRixRectangle(); }
		}

		/// <summary>
		/// False for a region whose control or reference is disposed
		/// </summary>
		public bool Usable
		{
			get { return (Control == null || !Control.IsDisposed) && (Reference == null || !Reference.IsDisposed); }
		}

		public bool Contains(System.Drawing.Point gaze)
		{
			return Usable && CurrentShape.Contains(gaze.ToBrivaRixPoint());
		}

		/// <param name="gaze">The gaze in the region's coordinates</param>
		public RegionStateChangedEventArgs Args(System.Drawing.Point gaze)
		{
			return new RegionStateChangedEventArgs(Id, Control, gaze, System.Drawing.Point.Empty);
		}

		/// <summary>
		/// Adds the region to a table whose indices are the ids (the table is replaced, so readers on other threads see a whole table)
		/// </summary>
		public static int Append<T>(ref T[] regions, T region) where T : GazeRegion
		{
			var table = new T[regions.Length + 1];
			regions.CopyTo(table, 0);
			region.Id = regions.Length;
			table[region.Id] = region;
			regions = table;
			return region.Id;
		}

		/// <summary>
		/// Draws the outlines in the client coordinates of the target, or each in its own coordinates when there is no target
		/// </summary>
		public static void DrawAll(IEnumerable<GazeRegion> regions, System.Drawing.Graphics g, System.Drawing.Pen pen, bool drawDebugInformation, Control target)
		{
			foreach (GazeRegion region in regions)
			{
				if (!region.Usable)
					continue;
				System.Drawing.Point offset = System.Drawing.Point.Empty;
				if (target != null)
				{
					System.Drawing.Point origin = region.Reference == null ? System.Drawing.Point.Empty : region.Reference.PointToScreen(System.Drawing.Point.Empty);
					offset = target.PointToClient(origin);
				}
				var state = g.Save();
				g.TranslateTransform(offset.X, offset.Y);
				region.CurrentShape.Draw(g, pen, drawDebugInformation ? region.Id.ToString() : null);
				g.Restore(state);
			}
		}
	}
}
