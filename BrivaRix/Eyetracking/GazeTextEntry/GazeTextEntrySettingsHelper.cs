using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using QuariLix.Settings;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Provides methods for loading and saving GazeTextEditorSettings and GazeTextEntryAppsSettings.
    /// </summary>
    public static class GazeTextEntrySettingsHelper
    {
        /// <summary>
        /// File stem of the text editor settings; renaming it orphans files already saved under the
        /// old name.
        /// </summary>
        const string gazeTextEditorSettingsName = "TextEditorSettings";
        const string gazeTextEntryAppsSettingsName = "TextAppsSettings";
        /// <summary>
        /// Load and save both use this, so files are always written and read in the same format.
        /// </summary>
        const StoringMethod storingMethod = StoringMethod.Xml;

        /// <summary>
        /// Each settings kind lives as "&lt;name&gt;.cfg" in the profile's folder, e.g.
        /// "TextEditorSettings.cfg".
        /// </summary>
        static string getSettingsFilePath(string settingsName, string profileName)
        {
            return Path.Combine(GazeTextEntrySettings.GetSettingsDirectory(profileName), settingsName + ".cfg");
        }

        /// <summary>
        /// Color and Font members need these converters; save and load must pass the same set or
        /// stored values will not read back.
        /// </summary>
        static List<ISettingsValueConverter> getMemberConverters()
        {
            return new List<ISettingsValueConverter>{ new ColorValueConverter(), new FontValueConverter() };
        }


        /// <summary>
        /// Loads GazeTextEditorSettings from a config file.
        /// </summary>
        /// <param name="profileName">Name of the profile in which settings are stored.</param>
        /// <returns>GazeTextEditorSettings object or null if no file was found or an exception was thrown.</returns>
        public static GazeTextEditorSettings LoadGazeTextEditorSettings(string profileName)
        {
            List<ISettingsValueConverter> memberConverters = getMemberConverters();

            try
            {
                string filePath = getSettingsFilePath(gazeTextEditorSettingsName, profileName);
                // A missing file is the normal first-run case and gives null rather than an
                // exception.
                if(!File.Exists(filePath))
                    return null;

                // Invariant culture keeps numbers readable across machines with different regional
                // settings.
                return SettingsManager<GazeTextEditorSettings>.Load(storingMethod, filePath, memberConverters, false, true, CultureInfo.InvariantCulture).GetSettingsObject();
            }
            catch { return null; }
        }

        /// <summary>
        /// Saves a GazeTextEditorSettings object to the config file of a given profile.
        /// </summary>
        public static void Save(this GazeTextEditorSettings editorSettings, string profileName)
        {
            List<ISettingsValueConverter> memberConverters = getMemberConverters();

            // create catalog if it doesn't exist
            string profileDir = GazeTextEntrySettings.GetSettingsDirectory(profileName);
            // The profile folder may not exist yet for a new profile, and saving into a missing
            // folder would fail.
            if(!Directory.Exists(profileDir))
                Directory.CreateDirectory(profileDir);

            // Unlike loading, saving is not wrapped in try/catch, so write errors reach the
            // caller.
            new SettingsManager<GazeTextEditorSettings>(editorSettings, storingMethod, getSettingsFilePath(gazeTextEditorSettingsName, profileName), memberConverters, false, CultureInfo.InvariantCulture).Save();
        }

        /// <summary>
        /// Loads GazeTextEntryAppsSettings from a config file.
        /// </summary>
        /// <param name="profileName">Name of the profile in which settings are stored.</param>
        /// <returns>GazeTextEntryAppsSettings object or null if no file was found or an exception was thrown.</returns>
        public static GazeTextEntryAppsSettings LoadGazeTextEntryAppsSettings(string profileName)
        {
            List<ISettingsValueConverter> memberConverters = getMemberConverters();

            try
            {
                string filePath = getSettingsFilePath(gazeTextEntryAppsSettingsName, profileName);
                // Same first-run rule as the editor settings: no file means null.
                if(!File.Exists(filePath))
                    return null;

                return SettingsManager<GazeTextEntryAppsSettings>.Load(storingMethod, filePath, memberConverters, false, true, CultureInfo.InvariantCulture).GetSettingsObject();
            }
            catch { return null; }
        }

        /// <summary>
        /// Saves a GazeTextEntryAppsSettings object to the config file of a given profile.
        /// </summary>
        public static void Save(this GazeTextEntryAppsSettings appsSettings, string profileName)
        {
            List<ISettingsValueConverter> memberConverters = getMemberConverters();

            // create catalog if it doesn't exist
            string profileDir = GazeTextEntrySettings.GetSettingsDirectory(profileName);
            if(!Directory.Exists(profileDir))
                Directory.CreateDirectory(profileDir);

            // Write errors propagate to the caller here as well.
            new SettingsManager<GazeTextEntryAppsSettings>(appsSettings, storingMethod, getSettingsFilePath(gazeTextEntryAppsSettingsName, profileName), memberConverters, false, CultureInfo.InvariantCulture).Save();
        }
    }
}
