/*
 * Holds the circle keyboard's adjustable values as plain settable properties and supplies a preset
 * through Default. Callers read the properties after they get an instance. Nothing here checks
 * ranges, so any value that is set is kept as given.
 */
using System.Xml.Serialization;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class CircleKeyboardSettings
    {
        public string ColorsFileName {get;set;}
        
        // a percent of the smaller size of the screen, that is Height
        public int PercentOfScreenHeight { get; set; }

        public decimal SpeedZoomSection { get; set; }
        
        public int NumberOfNeighbours { get; set; }
        public float ZoomPercentArea { get; set; }
        public bool ShowGhostLetters { get; set; }
        public bool EnableSelectingSpeedUp { get; set; }
        public bool EnableAdditionalAcceptingArea { get; set; }
        public bool BackspaceOutsideOfCircle { get; set; }
        public int AdditionalAcceptingAreaWidth { get; set; }
        
        /// <summary>
        /// Builds a new object on every read, so changing the returned instance never alters what
        /// the next Default call returns. Its 75 sets PercentOfScreenHeight to three quarters of
        /// the screen height.
        /// </summary>
        public static CircleKeyboardSettings Default
        {
            get
            {
                return new CircleKeyboardSettings()
                {
                    ColorsFileName="CircleLettersAndColors.txt",
                    PercentOfScreenHeight = 75,
                    SpeedZoomSection = 300,
                    NumberOfNeighbours = 1,
                    ZoomPercentArea = 0.8f,
                    ShowGhostLetters = false,
                    EnableSelectingSpeedUp = true,
                    EnableAdditionalAcceptingArea = false,
                    BackspaceOutsideOfCircle=false,
                    AdditionalAcceptingAreaWidth=60
                };
            }
        }
    }
}
