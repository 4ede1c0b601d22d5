using System.Drawing;
using System.Resources;

namespace BrivaRix.Eyetracking.YouTube.Properties
{
	/// <summary>
	/// The player's pictures, from Resources.resx
	/// </summary>
	internal static class Resources
	{
		private static ResourceManager resourceManager;

		private static Bitmap getBitmap(string name)
		{
			if (resourceManager == null)
			{
				resourceManager = new ResourceManager("BrivaRix.Eyetracking.YouTube.Properties.Resources", typeof(Resources).Assembly);
			}
			return (Bitmap)resourceManager.GetObject(name);
		}

		internal static Bitmap YouTube { get { return getBitmap("YouTube"); } }
		internal static Bitmap relatedup { get { return getBitmap("relatedup"); } }
		internal static Bitmap relateddown { get { return getBitmap("relateddown"); } }
		internal static Bitmap playpause { get { return getBitmap("playpause"); } }
		internal static Bitmap playpauseCOLOR { get { return getBitmap("playpauseCOLOR"); } }
		internal static Bitmap playpause3 { get { return getBitmap("playpause3"); } }
		internal static Bitmap playpause3COLOR { get { return getBitmap("playpause3COLOR"); } }
		internal static Bitmap playpause3DARK { get { return getBitmap("playpause3DARK"); } }
		internal static Bitmap doublerewind { get { return getBitmap("doublerewind"); } }
		internal static Bitmap doublerewindCOLOR { get { return getBitmap("doublerewindCOLOR"); } }
		internal static Bitmap doublerewindDARK { get { return getBitmap("doublerewindDARK"); } }
		internal static Bitmap doublefastforward { get { return getBitmap("doublefastforward"); } }
		internal static Bitmap doublefastforwardCOLOR { get { return getBitmap("doublefastforwardCOLOR"); } }
		internal static Bitmap doublefastforwardDARK { get { return getBitmap("doublefastforwardDARK"); } }
		internal static Bitmap volumeup { get { return getBitmap("volumeup"); } }
		internal static Bitmap volumeupCOLOR { get { return getBitmap("volumeupCOLOR"); } }
		internal static Bitmap volumeupDARK { get { return getBitmap("volumeupDARK"); } }
		internal static Bitmap volumedown { get { return getBitmap("volumedown"); } }
		internal static Bitmap volumedownCOLOR { get { return getBitmap("volumedownCOLOR"); } }
		internal static Bitmap volumedownDARK { get { return getBitmap("volumedownDARK"); } }
		internal static Bitmap brightnessup { get { return getBitmap("brightnessup"); } }
		internal static Bitmap brightnessupCOLOR { get { return getBitmap("brightnessupCOLOR"); } }
		internal static Bitmap brightnessupDARK { get { return getBitmap("brightnessupDARK"); } }
		internal static Bitmap brightnessdown { get { return getBitmap("brightnessdown"); } }
		internal static Bitmap brightnessdownCOLOR { get { return getBitmap("brightnessdownCOLOR"); } }
		internal static Bitmap brightnessdownDARK { get { return getBitmap("brightnessdownDARK"); } }
		internal static Bitmap gestures_openeye { get { return getBitmap("gestures_openeye"); } }
		internal static Bitmap gestures_closeeye { get { return getBitmap("gestures_closeeye"); } }
		internal static Bitmap gestures_pp { get { return getBitmap("gestures_pp"); } }
		internal static Bitmap gestures_vl0 { get { return getBitmap("gestures_vl0"); } }
		internal static Bitmap gestures_vl1 { get { return getBitmap("gestures_vl1"); } }
		internal static Bitmap gestures_vl2 { get { return getBitmap("gestures_vl2"); } }
		internal static Bitmap gestures_vl3 { get { return getBitmap("gestures_vl3"); } }
		internal static Bitmap gestures_br0 { get { return getBitmap("gestures_br0"); } }
		internal static Bitmap gestures_br1 { get { return getBitmap("gestures_br1"); } }
		internal static Bitmap gestures_br2 { get { return getBitmap("gestures_br2"); } }
		internal static Bitmap gestures_br3 { get { return getBitmap("gestures_br3"); } }
		internal static Bitmap gestures_rw { get { return getBitmap("gestures_rw"); } }
		internal static Bitmap gestures_rw1 { get { return getBitmap("gestures_rw1"); } }
		internal static Bitmap gestures_rw2 { get { return getBitmap("gestures_rw2"); } }
		internal static Bitmap gestures_rw3 { get { return getBitmap("gestures_rw3"); } }
		internal static Bitmap gestures_fw { get { return getBitmap("gestures_fw"); } }
		internal static Bitmap gestures_fw1 { get { return getBitmap("gestures_fw1"); } }
		internal static Bitmap gestures_fw2 { get { return getBitmap("gestures_fw2"); } }
		internal static Bitmap gestures_fw3 { get { return getBitmap("gestures_fw3"); } }
	}
}
