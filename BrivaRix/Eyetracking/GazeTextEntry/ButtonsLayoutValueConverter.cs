/*
 * Converts a ButtonsLayout setting to and from text by storing only its ButtonsLayoutType name and
 * rebuilding the layout from that name when read back.
 */
using System;
using QuariLix.Settings;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class ButtonsLayoutValueConverter : ISettingsValueConverter
    {
        public Type ValueType
        {
            get { return typeof(ButtonsLayout); }
        }

        public string ConvertValueToString(object value, IFormatProvider formatProvider)
        {
            return (value as ButtonsLayout).ButtonsLayoutType.ToString();
        }

        public object ConvertValueFromString(string s, IFormatProvider formatProvider)
        {
            // Enum.Parse throws if the string names no ButtonsLayoutType value.
            return ButtonsLayout.GetButtonsLayout((ButtonsLayoutType)Enum.Parse(typeof(ButtonsLayoutType), s));
        }
    }
}
