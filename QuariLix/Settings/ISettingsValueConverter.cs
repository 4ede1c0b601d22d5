using System;

namespace QuariLix.Settings
{
    /// <summary>
    /// Converts a settings value of one type to and from its stored text
    /// </summary>
    public interface ISettingsValueConverter
    {
        /// <summary>
        /// The type of the values this converter handles
        /// </summary>
        Type ValueType { get; }

        string ConvertValueToString(object value, IFormatProvider formatProvider);

        object ConvertValueFromString(string s, IFormatProvider formatProvider);
    }
}
