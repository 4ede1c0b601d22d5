using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;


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
