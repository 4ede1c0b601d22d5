/*
 * Converts Font settings values to text and back by handing both directions to one
 * System.Drawing.FontConverter held by the instance; the formatProvider argument is not passed on.
 */
using System;
using System.ComponentModel.Design;
using QuariLix.Settings;

namespace QuariLix.Settings
{
	/// <summary>
	/// Converter for Font settings value
	/// </summary>
	public class FontValueConverter:ISettingsValueConverter
	{
		#region ISettingsValueConverter Members

        System.Drawing.FontConverter fontConverter = new System.Drawing.FontConverter();
		public Type ValueType
		{
			get { return typeof(System.Drawing.Font); }
		}

		public string  ConvertValueToString(object value, IFormatProvider  formatProvider)
		{
            return fontConverter.ConvertToString(value);
		}

		public object ConvertValueFromString(string s, IFormatProvider  formatProvider)
		{
            // Parsing errors from FontConverter are not caught here.
            return fontConverter.ConvertFromString(s);
		}
		
        #endregion
    }
}
