/*
 * Turns the stored members of a settings object into a member-name-to-text dictionary and back,
 * and writes or reads that dictionary as an XML or binary file. The public constructor fills it
 * from an object for Save; Load fills it from a file for GetSettingsObject. A text is made by the
 * first converter whose ValueType equals the member's declared type, otherwise by built-in rules,
 * always with one format provider.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace QuariLix.Settings
{
    /// <summary>
    /// Stores the public instance fields (except [NonSerialized] ones) and the public settable
    /// properties of a settings object as texts, one per member name
    /// </summary>
    /// <typeparam name="T">Type of the settings object</typeparam>
    public class SettingsManager<T> where T : class, new()
    {
        private readonly StoringMethod storingMethod;
        private readonly string path;
        private readonly List<ISettingsValueConverter> converters;
        private readonly IFormatProvider formatProvider;
        private readonly bool useDefaultValueInsteadOfThrowing;
        private readonly bool useDefaultIfSettingNotExists;
        /// <summary>
        /// Member name to stored text; a name seen twice keeps the later text.
        /// </summary>
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// Takes the values of obj for a later Save
        /// </summary>
        /// <param name="useDefaultValueInsteadOfThrowingOnMissingValue">A null member is stored with the value of a new T instead of throwing</param>
        public SettingsManager(T obj, StoringMethod storingMethod, string path, IEnumerable<ISettingsValueConverter> converters, bool useDefaultValueInsteadOfThrowingOnMissingValue, IFormatProvider formatProvider)
            : this(storingMethod, path, converters, useDefaultValueInsteadOfThrowingOnMissingValue, false, formatProvider)
        {
            // Created only when a first null member needs it, then reused for the rest.
            T defaults = null;
            foreach (var member in SettingsHelper.GetStoredMembers(typeof(T)))
            {
                object value = getValue(member, obj);
                if (value == null)
                {
                    if (!useDefaultValueInsteadOfThrowingOnMissingValue)
                        throw new ArgumentException("Settings member " + member.Name + " has no value");
                    value = getValue(member, defaults ?? (defaults = new T()));
                    // If the new T holds null too, the member is left out of values, so Save
                    // writes no entry for it.
                    if (value == null)
                        continue;
                }
                // The declared member type, not the runtime type of the value, chooses the
                // converter.
                values[member.Name] = convertToString(value, getType(member));
            }
        }

        private SettingsManager(StoringMethod storingMethod, string path, IEnumerable<ISettingsValueConverter> converters, bool useDefaultValueInsteadOfThrowing, bool useDefaultIfSettingNotExists, IFormatProvider formatProvider)
        {
            this.storingMethod = storingMethod;
            this.path = path;
            // The sequence is copied into a new list; null means no custom converters.
            this.converters = converters == null ? new List<ISettingsValueConverter>() : converters.ToList();
            this.useDefaultValueInsteadOfThrowing = useDefaultValueInsteadOfThrowing;
            this.useDefaultIfSettingNotExists = useDefaultIfSettingNotExists;
            // A null provider falls back to InvariantCulture, so the texts do not depend on the
            // current culture.
            this.formatProvider = formatProvider ?? System.Globalization.CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Reads the stored values from the file
        /// </summary>
        /// <param name="useDefaultValueInsteadOfThrowing">A value that cannot be read leaves the member's default instead of throwing</param>
        /// <param name="useDefaultIfSettingNotExists">A member missing from the file keeps its default instead of throwing</param>
        public static SettingsManager<T> Load(StoringMethod storingMethod, string path, IEnumerable<ISettingsValueConverter> converters, bool useDefaultValueInsteadOfThrowing, bool useDefaultIfSettingNotExists, IFormatProvider formatProvider)
        {
            var manager = new SettingsManager<T>(storingMethod, path, converters, useDefaultValueInsteadOfThrowing, useDefaultIfSettingNotExists, formatProvider);
            if (storingMethod == StoringMethod.Xml)
            {
                // Each Setting element's Name and Value attributes become one entry, the layout
                // that Save writes.
                foreach (var element in XDocument.Load(path).Root.Elements("Setting"))
                    manager.values[(string)element.Attribute("Name")] = (string)element.Attribute("Value");
            }
            else
            {
                using (var reader = new BinaryReader(File.OpenRead(path), Encoding.UTF8))
                {
                    // An Int32 count comes first, then that many name and value strings, each
                    // length-prefixed UTF-8 as BinaryWriter writes them.
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        string name = reader.ReadString();
                        manager.values[name] = reader.ReadString();
                    }
                }
            }
            return manager;
        }

        /// <summary>
        /// A new T with the stored values
        /// </summary>
        public T GetSettingsObject()
        {
            // Members skipped below keep the values that T's parameterless constructor gives.
            T obj = new T();
            foreach (var member in SettingsHelper.GetStoredMembers(typeof(T)))
            {
                string text;
                // A member missing from values throws KeyNotFoundException unless Load was given
                // useDefaultIfSettingNotExists; the public constructor always passes false.
                if (!values.TryGetValue(member.Name, out text))
                {
                    if (useDefaultIfSettingNotExists)
                        continue;
                    throw new KeyNotFoundException("Setting " + member.Name + " not found in " + path);
                }
                object value;
                try
                {
                    value = convertFromString(text, getType(member));
                }
                catch
                {
                    // Any conversion exception, such as FormatException for "abc" into int, is
                    // swallowed when allowed, and the member keeps its default.
                    if (useDefaultValueInsteadOfThrowing)
                        continue;
                    throw;
                }
                // Fields and properties need different reflection setters; the property form
                // passes null index arguments.
                if (member is FieldInfo)
                    ((FieldInfo)member).SetValue(obj, value);
                else
                    ((PropertyInfo)member).SetValue(obj, value, null);
            }
            return obj;
        }

        /// <summary>
        /// Writes the values to the file
        /// </summary>
        public void Save()
        {
            if (storingMethod == StoringMethod.Xml)
            {
                // One Setting element per entry under a Settings root, in the dictionary's
                // enumeration order.
                new XDocument(new XElement("Settings", values.Select(v => new XElement("Setting", new XAttribute("Name", v.Key), new XAttribute("Value", v.Value))))).Save(path);
            }
            else
            {
                // File.Create overwrites an existing file, so Save replaces every earlier entry.
                using (var writer = new BinaryWriter(File.Create(path), Encoding.UTF8))
                {
                    writer.Write(values.Count);
                    foreach (var v in values)
                    {
                        writer.Write(v.Key);
                        writer.Write(v.Value);
                    }
                }
            }
        }

        private static Type getType(MemberInfo member)
        {
            return member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
        }

        private static object getValue(MemberInfo member, T obj)
        {
            return member is FieldInfo ? ((FieldInfo)member).GetValue(obj) : ((PropertyInfo)member).GetValue(obj, null);
        }

        private string convertToString(object value, Type type)
        {
            var converter = converters.FirstOrDefault(c => c.ValueType == type);
            if (converter != null)
                return converter.ConvertValueToString(value, formatProvider);
            if (type.IsEnum)
                return value.ToString();
            // The constant "c" format gives "1.02:03:04" for one day, two hours, three minutes and
            // four seconds, which ParseExact with "c" reads back.
            if (type == typeof(TimeSpan))
                return ((TimeSpan)value).ToString("c");
            if (type == typeof(char[]))
                return new string((char[])value);
            // "R" gives round-trip text, so 0.1 reads back as the same double; a decimal-comma
            // culture writes "0,1", which parsing with the same provider accepts.
            if (type == typeof(double))
                return ((double)value).ToString("R", formatProvider);
            if (type == typeof(float))
                return ((float)value).ToString("R", formatProvider);
            return Convert.ToString(value, formatProvider);
        }

        private object convertFromString(string text, Type type)
        {
            var converter = converters.FirstOrDefault(c => c.ValueType == type);
            if (converter != null)
                return converter.ConvertValueFromString(text, formatProvider);
            // Enum.Parse takes the name written above; a name not in the enum throws
            // ArgumentException.
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(TimeSpan))
                return TimeSpan.ParseExact(text, "c", formatProvider);
            if (type == typeof(char[]))
                return text.ToCharArray();
            // Convert.ChangeType parses numbers, booleans and the other base types with the same
            // provider used for writing.
            return Convert.ChangeType(text, type, formatProvider);
        }
    }
}
