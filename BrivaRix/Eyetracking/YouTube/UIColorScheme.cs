/*
 * Names the three color schemes a caller can choose between.
 */
using System.Drawing;

namespace BrivaRix.Eyetracking.YouTube
{
    public enum UIColorScheme
    {
        SystemColors,
        LightColors,
        DarkColors
    }    

}
