using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using BrivaRix.Geometry.Shapes;
using BrivaRix.Eyetracking.Eyetracker;
using BrivaRix.Eyetracking.GazeSmoothingFilter;
using BrivaRix.Eyetracking.GazeControlsManager;
using BrivaRix.Geometry.WindowsFormsHelper;

using Rectangle = System.Drawing.Rectangle;
using Point = System.Drawing.Point;
using Bitmap = System.Drawing.Bitmap;
using Color = System.Drawing.Color;
using Brushes = System.Drawing.Brushes;
using Pens = System.Drawing.Pens;
using Size = System.Drawing.Size;
using Font = System.Drawing.Font;
using SystemFonts = System.Drawing.SystemFonts;


namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// This class provide static methods to help in working with bitmaps
    /// </summary>
    public class BitmapHelper
    {
        /// <summary>
        /// This method replace the color of all the pixels in a bimtap that have 
        /// certain color
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="color"></param>
        private static void ChangeBitmapColor2(Bitmap bmp, Color color)
        {
            // Matching uses only R, G and B, so alpha is ignored; GetPixel and SetPixel touch one
            // pixel per call, which makes this much slower than ChangeBitmapColor.
            Color oldColor = Color.Magenta;

            for (int i = 0; i < bmp.Width; i++)
            {
                for (int j = 0; j < bmp.Height; j++)
                {
                    Color c = bmp.GetPixel(i, j);

                    if (c.R == oldColor.R && c.G == oldColor.G && c.B == oldColor.B)
                    {
                        bmp.SetPixel(i, j, color);
                    }
                }
            }
        }

        /// <summary>
        /// This method replace the color of all the pixels in a bimtap that have 
        /// certain color
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="color"></param>
        public static void ChangeBitmapColor(Bitmap bmp, Color color)
        {
            Color oldColor = Color.Magenta;

            Rectangle rec = new Rectangle(0, 0, bmp.Width, bmp.Height);
            // Locking as Format32bppArgb gives 4 bytes per pixel whatever the bitmap's own format,
            // so the loop below can step by 4.
            BitmapData bmpData = bmp.LockBits(rec, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

            // Stride can be negative for bottom-up bitmaps, so its absolute value is used; with 32
            // bits per pixel each row holds exactly width * 4 bytes, so no padding gets tested as
            // a pixel.
            int size = Math.Abs(bmpData.Stride) * bmp.Height;

            byte[] bytes = new byte[size];
            IntPtr scan0 = bmpData.Scan0;

            Marshal.Copy(scan0, bytes, 0, size);

            // Bytes come in B, G, R, A order in memory, not R, G, B.
            for (int i = 0; i < size; i = i + 4)
            {
                byte b = bytes[i];
                byte g = bytes[i + 1];
                byte r = bytes[i + 2];
                byte a = bytes[i + 3];

                // Alpha is ignored in the test, so magenta pixels of any transparency match.
                if (r == oldColor.R && g == oldColor.G && b == oldColor.B)
                {
                    bytes[i] = color.B;
                    bytes[i + 1] = color.G;
                    bytes[i + 2] = color.R;
                    // The old alpha is kept, so partly transparent magenta keeps its transparency
                    // and the alpha of the new colour is not used.
                    bytes[i + 3] = a;
                }
            }

            // The changed pixels reach the bitmap only through this copy back, and it must come
            // before UnlockBits.
            Marshal.Copy(bytes, 0, scan0, size);
            bmp.UnlockBits(bmpData);
        }
    }

    public class ShortMessagesKeyboardSettings
    {
        #region Enums
        /// <summary>
        /// This enum define the mode for the recentMessages file,
        /// Recent mode defines "last messages" as the messages entered most recently,
        /// Popular mode defines "last messages" as the messages entered most times
        /// </summary>
        public enum _LastMessagesMode
        {
            Recent,
            Popular
        }

        /// <summary>
        /// This enum defines different options to display a region
        /// </summary>
        public enum _RegionDisplayMode
        {
            Text,
            Image,
            TextAndImage
        }

        /// <summary>
        /// This enum defines different options to display the special regions
        /// </summary>
        public enum _SpecialRegionsSize
        {
            Full,
            Half
        }

        /// <summary>
        /// This enum specifies the voice feedback level
        /// </summary>
        public enum _VoiceFeedbackLevel
        {
            AtEveryStep, 
            AtTheEnd
        }

        #endregion

        #region Common
        /// <summary>
        /// Each read returns a new instance, so changing the result never changes the defaults
        /// later reads get.
        /// </summary>
        public static ShortMessagesKeyboardSettings Default
        {
            get
            {
                return new ShortMessagesKeyboardSettings();
            }
        }

        public string ConfigurationFilePath = "ShortMessagesKeyboard.cfg";

        public string ImagesDirectoryPath = "ShortMessagesKeyboardImages";

        public _RegionDisplayMode RegionDisplayMode = _RegionDisplayMode.TextAndImage;

        /// <summary>
        /// False by default, like ShowTextAsMessage.
        /// </summary>
        public bool ReadAllImagesAtBeginning;

        public bool ShowTextAsMessage;

        /// <summary>
        /// With no initializer this is AtEveryStep, the first member of the enum.
        /// </summary>
        public _VoiceFeedbackLevel VoiceFeedbackLevel;

        #endregion

        #region Gaze Regions
        public bool BorderVisible = true;
        public int BorderWidth = 2;
        public int BorderMargin = 5;
        #endregion

        #region Special Regions
        public bool ShowLastMessagesButton = true;

        public bool ShowCancelButton = true;
        
        public bool ShowResetButton = true;

        public _RegionDisplayMode SpecialRegionsDisplayMode = _RegionDisplayMode.Image;

        public _SpecialRegionsSize SpecialRegionsSize = _SpecialRegionsSize.Half;

        public int NumberOfLastMessagesPages = 3;

        public string LastMessagesFilePath = "ShortMessagesKeyboard.txt";

        public _LastMessagesMode LastMessagesMode = _LastMessagesMode.Popular;

        public bool SpecialRegionBorderVisible = true;
        #endregion

        #region Other Options
        public bool EnlargedGazeRegions = true;

        public bool RoundedRectangles = true;

        /// <summary>
        /// Left as a fraction, 0.1 of the rectangle and not a pixel count.
        /// </summary>
        public double RoundedRectangleRadius = 0.1;
        #endregion

        #region Messages
        public Color MessageBorderColor = Color.White;

        public Color MessageBackgroundColor = Color.Lime;

        public Color MessageForegroundColor = Color.White;

        /// <summary>
        /// Each settings instance creates its own Font, which is not disposed here.
        /// </summary>
        public Font MessageFont = new Font(FontFamily.GenericSansSerif, 20);
        #endregion
    }
}
