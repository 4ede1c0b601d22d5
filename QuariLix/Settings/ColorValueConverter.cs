/*
 * Settings converters turn System.Drawing.Color values and Color arrays into text and back, each
 * reporting its type through ValueType. The first writes a color's alpha, red, green and blue
 * bytes joined by semicolons. The array converter reuses it per element and joins elements with
 * colons, so the separators never collide. The second color converter delegates to
 * System.Drawing.ColorConverter.
 */
using System;
using QuariLix.Settings;

namespace QuariLix.Settings
{
    /// <summary>
    /// Converter for Color settings value
    /// </summary>
    public class ColorValueConverter : ISettingsValueConverter
	{
        /// <summary>
        /// Must differ from ColorArrayValueConverter's ':' separator, which splits the array text
        /// first.
        /// </summary>
        const char separator = ';';
        
		#region ISettingsValueConverter Members

		public Type ValueType
		{
			get { return typeof(System.Drawing.Color); }
		}

		public string  ConvertValueToString(object value, IFormatProvider  formatProvider)
		{
            var c = (System.Drawing.Color)value;
            // Alpha comes first to match the FromArgb order used when reading, so opaque red gives
            // "255;255;0;0".
            return c.A.ToString() + separator + c.R.ToString() + separator + c.G.ToString() + separator + c.B.ToString();

		}

		public object ConvertValueFromString(string s, IFormatProvider  formatProvider)
		{
            var values = s.Split(separator);
            var b = new byte[4];
            try
            {
                for (int i = 0; i < b.Length; i++)
                {
                    // Fewer than four parts, or a part outside 0 to 255, throws into the catch and
                    // yields black; extra parts are ignored.
                    b[i] = byte.Parse(values[i]);
                }
                return System.Drawing.Color.FromArgb(b[0],b[1], b[2],b[3]);
            }
            catch
            {
                return System.Drawing.Color.Black;
            }
		}

        #endregion
    }

    /// <summary>
    /// Converter for Color settings value. Uses System.Drawing.ColorConverter.
    /// </summary>
    public class ColorValueConverter2 : ISettingsValueConverter
    {
        System.Drawing.ColorConverter colorConverter = new System.Drawing.ColorConverter();
        public Type ValueType
        {
            get { return typeof(System.Drawing.Color); }
        }

        public string ConvertValueToString(object value, IFormatProvider formatProvider)
        {
            var c = (System.Drawing.Color)value;
            // ConvertValueFromString reads this text back through the same ColorConverter.
            return colorConverter.ConvertToString(value);
        }

        public object ConvertValueFromString(string s, IFormatProvider formatProvider)
        {
            return colorConverter.ConvertFromString(s);
        }
    }

    /// <summary>
    /// Converter for an array of Color settings value
    /// </summary>
    public class ColorArrayValueConverter : ISettingsValueConverter
    {
        const char separator = ':';
        ColorValueConverter colorConverter = new ColorValueConverter();
        #region ISettingsValueConverter Members

        public Type ValueType
        {
            get { return typeof(System.Drawing.Color[]); }
        }

        public string ConvertValueToString(object value, IFormatProvider formatProvider)
        {
            var colors = (System.Drawing.Color[])value;
            var s = "";
            foreach (var c in colors)
            {
                // Each element gets a trailing colon, so [red, black] builds
                // "255;255;0;0:255;0;0;0:" before the trim.
                s += colorConverter.ConvertValueToString(c, formatProvider) + separator;

            }
            // Element text ends in a digit, so only the final colon is removed; an empty array
            // gives "".
            return s.TrimEnd(separator);
            
        }

        public object ConvertValueFromString(string s, IFormatProvider formatProvider)
        {
            // An empty string, as an empty array is written, reads back as an empty array.
            var values = s.Length == 0 ? new string[0] : s.Split(separator);
            var colorarray = new System.Drawing.Color[values.Length];
            for (int i = 0; i < colorarray.Length; i++)
            {
                // A damaged entry becomes black while the array length and the other entries are
                // kept.
                colorarray[i] = (System.Drawing.Color)colorConverter.ConvertValueFromString(values[i], formatProvider);
            }
            return colorarray;
        }

        #endregion
    }
}
