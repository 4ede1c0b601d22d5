using System;
using System.IO;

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
    }
}
