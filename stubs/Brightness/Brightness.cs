// Stand-in: the display backlight, which the player sets through Windows WMI (WmiMonitorBrightness and
// WmiMonitorBrightnessMethods); WMI is not implemented under Mono. The levels of one stand-in display are kept in
// memory: a fixed list of brightness values, the current level, up and down, and setting a level by its index.

namespace BrivaRix.Eyetracking.YouTube.UI
{
    /// <summary>
    /// Brightness of the display in discrete levels
    /// </summary>
    public class Brightness
    {
        /// <summary>
        /// Brightness in percent of each level
        /// </summary>
        private static readonly int[] levels = { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
        private static int currentLevelIndex = levels.Length - 1;

        public bool SupportForBrightnessControl
        {
            get { return true; }
        }

        public int GetLevelsCount()
        {
            return levels.Length;
        }

        /// <summary>
        /// The current brightness in percent
        /// </summary>
        public int GetBrightness()
        {
            return levels[currentLevelIndex];
        }

        /// <summary>
        /// The index of the highest level not brighter than the given percent (0 for less than all)
        /// </summary>
        public int GetLevelIndexFromBrightness(int brightness)
        {
            int index = levels.Length - 1;
            while (index > 0 && levels[index] > brightness) index--;
            return index;
        }

        /// <summary>
        /// Sets the level; an index outside the levels changes nothing
        /// </summary>
        public void SetBrightnessLevel(int levelIndex)
        {
            if (levelIndex >= 0 && levelIndex < levels.Length)
            {
                currentLevelIndex = levelIndex;
            }
        }

        public void BrightnessUp()
        {
            SetBrightnessLevel(currentLevelIndex + 1);
        }

        public void BrightnessDown()
        {
            SetBrightnessLevel(currentLevelIndex - 1);
        }
    }
}
