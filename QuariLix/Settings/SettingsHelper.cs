using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace QuariLix.Settings
{
    /// <summary>
    /// Where the settings files are kept
    /// </summary>
    public static class SettingsHelper
    {
        /// <summary>
        /// The folder of a settings profile, under the program's folder; a null or empty profile
        /// name gives the folder of the default profile
        /// </summary>
        public static string GetSettingsSubdirectory(string profileName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings", string.IsNullOrEmpty(profileName) ? "Default" : profileName);
        }

        /// <summary>
        /// The members of a settings type that SettingsManager stores: the public instance fields
        /// that are neither [NonSerialized] nor read-only, and the public properties that can be
        /// read and set
        /// </summary>
        public static IEnumerable<MemberInfo> GetStoredMembers(Type type)
        {
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (!field.IsNotSerialized && !field.IsInitOnly)
                    yield return field;
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (property.CanRead && property.CanWrite && property.GetSetMethod() != null && property.GetIndexParameters().Length == 0)
                    yield return property;
        }
    }
}
