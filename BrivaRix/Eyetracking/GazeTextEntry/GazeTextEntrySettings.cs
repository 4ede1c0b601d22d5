/*
 * Holds every gaze text entry setting in one object. It provides the Default and Experiment
 * presets, saves and loads the settings as one .cfg file per group in a profile's settings
 * subdirectory, and builds the keyboard that the settings select. BaseGazeTextEntrySettings
 * carries the five plain values that go into the first file. GazeTextEntrySettings adds one object
 * per keyboard type, plus keyboard-wide, Levenshtein search, smoothing and event-analysis groups.
 * Save writes twelve files, and Load reads the same twelve back in the same order into a fresh
 * Default, so the two lists of names must stay in step. CreateGazeKeyboard switches on
 * KeyboardType to pick a keyboard class and the groups it takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BrivaRix.Eyetracking.GazeRuntimeAnalysis;
using static QuariLix.Collections.Vocabulary;
using QuariLix.Settings;
using System.Globalization;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// For binary serialization of BaseGazeTextEntrySettings 
    /// </summary>
    public class BaseGazeTextEntrySettings
    {  
        /// <summary>
        /// Chooses the case that CreateGazeKeyboard takes. Default never assigns it, so a fresh
        /// Default holds the enum's zero value, which is Qwerty.
        /// </summary>
        public GazeKeyboardType KeyboardType { get; set; }
        public bool UseVoiceFeedback { get; set; }
        /// <summary>
        /// Read only in the Qwerty case of CreateGazeKeyboard: true builds FixationButtonKeyboard
        /// and false builds DwellTimeButtonKeyboard. Every other keyboard type ignores it.
        /// </summary>
        public bool PreferFixationOverDwellTime { get; set; }
        /// <summary>
        /// Passed to every keyboard whose constructor takes a search method. EyeWrite and
        /// ShortMessages take none. Default sets StartsWith.
        /// </summary>
        public SearchMethod VocabularySearchMethod { get; set; }
        /// <summary>
        /// An interval in milliseconds, handed only to FixationButtonKeyboard, MolecularKeyboard
        /// and BlobKeyboard by CreateGazeKeyboard. Default sets 100.
        /// </summary>
        public int TimerIntervalMiliseconds { get; set; }
    }

    /// <summary>
    /// Adds to the five base values eleven stored groups: keyboard-wide settings, nine per-keyboard
    /// groups and Levenshtein search. It also adds two groups that are not stored, the smoothing
    /// filter and event analysis.
    /// </summary>
    public class GazeTextEntrySettings : BaseGazeTextEntrySettings
    {
        /// <summary>
        /// Passed as the first argument to every keyboard constructor in CreateGazeKeyboard,
        /// whichever type is chosen.
        /// </summary>
        public GazeKeyboardSettings KeyboardSettings { get; set; }
        /// <summary>
        /// Qwerty, DoubleQwerty and Molecular all use the class ButtonsKeyboardSettings. They
        /// differ only in the property, the file name constant and the switch cases that reach
        /// them.
        /// </summary>
        public ButtonsKeyboardSettings QwertyKeyboardAdditionalSettings { get; set; }
        public ButtonsKeyboardSettings DoubleQwertyKeyboardAdditionalSettings { get; set; }
        /// <summary>
        /// Used by the QuickWriting keyboard. Experiment sets its field counts and inner circle
        /// size.
        /// </summary>
        public QuickWritingKeyboardSettings QuickWritingKeyboardAdditionaldSettings { get; set; }
        public EyeWriteKeyboardSettings EyeWriteKeyboardAdditionalSettings { get; set; }
        public ButtonsKeyboardSettings MolecularKeyboardAdditionalSettings { get; set; }
        public BlobKeyboardSettings BlobKeyboardAdditionalSettings { get; set; }
        public TwoStepKeyboardSettings TwoStepKeyboardAdditionalSettings { get; set; }
        public ShortMessagesKeyboardSettings ShortMessagesKeyboardAdditionalSettings { get; set; }
        public CircleKeyboardSettings CircleKeyboardAdditionalSettings { get; set; }
        /// <summary>
        /// Given to every keyboard built with a vocabulary search method. It is not tied to a
        /// keyboard type, so GetKeyboardAdditionalSettings never returns it.
        /// </summary>
        public LevenshteinSearchingSettings LevenshteinSearchingSettings { get; set; }

        /// <summary>
        /// Not saved. CreateGazeKeyboard hands this one instance to every keyboard except
        /// FixationButtonKeyboard, so keyboards built from the same settings object share its
        /// per-eye history. Under Default, the filter takes the arithmetic mean over 5 samples: x
        /// values 10, 20, 30, 40, 50 and 60 from one eye leave 20 to 60 in the window and give 40.
        /// </summary>
        public GazeSmoothingFilter SmoothingFilter { get; set; }
        /// <summary>
        /// Not saved. Among the keyboards built here, only FixationButtonKeyboard receives it.
        /// Experiment switches its analysis to PDM.
        /// </summary>
        public GazeEventsRuntimeAnalysisSettings EventsRuntimeAnalysisSettings { get; set; }

        /// <summary>
        /// Builds a new settings object on each read. Each group is taken from its own class's
        /// Default getter, and the smoothing filter is created right here.
        /// </summary>
        public static GazeTextEntrySettings Default
        {
            get
            {
                // Load starts from this object and overwrites the stored groups, so any value set
                // here survives a load only in SmoothingFilter and EventsRuntimeAnalysisSettings.
                return new GazeTextEntrySettings()
                {
                    KeyboardSettings = GazeKeyboardSettings.Default,

                    QwertyKeyboardAdditionalSettings = ButtonsKeyboardSettings.Default,
                    
                    DoubleQwertyKeyboardAdditionalSettings = ButtonsKeyboardSettings.Default,
                    
                    QuickWritingKeyboardAdditionaldSettings = QuickWritingKeyboardSettings.Default,

                    EyeWriteKeyboardAdditionalSettings = EyeWriteKeyboardSettings.Default,

                    MolecularKeyboardAdditionalSettings = ButtonsKeyboardSettings.Default,

                    BlobKeyboardAdditionalSettings = BlobKeyboardSettings.Default,

                    TwoStepKeyboardAdditionalSettings = TwoStepKeyboardSettings.Default,

                    ShortMessagesKeyboardAdditionalSettings = ShortMessagesKeyboardSettings.Default,

                    CircleKeyboardAdditionalSettings = CircleKeyboardSettings.Default,

                    UseVoiceFeedback = false,
                    
                    PreferFixationOverDwellTime = false,

                    VocabularySearchMethod = SearchMethod.StartsWith,

                    LevenshteinSearchingSettings = LevenshteinSearchingSettings.Default,

                    SmoothingFilter = new GazeSmoothingFilter(SmoothingType.ArithmeticMeanMovingWindow, 5),
                    
                    EventsRuntimeAnalysisSettings = GazeEventsRuntimeAnalysisSettings.Default,

                    TimerIntervalMiliseconds = 100
                };
            }
        }

        /// <summary>
        /// The Default preset changed for experiments: dark colours, voice feedback, suggestions
        /// on, and mouse, tapping and hardware keyboard input off.
        /// </summary>
        public static GazeTextEntrySettings Experiment  
        {
            // Every change below is made on the object that Default just returned, then that
            // object is returned.
            get
            {
                // Default builds a new object on every call, so changing this copy leaves later
                // Default results untouched.
                var s = Default;
                // Voice feedback reaches the keyboard through CreateGazeKeyboard, which copies it
                // onto the keyboard after construction.
                s.UseVoiceFeedback = true;
                // SetDarkColors runs before the opacity and feature switches, which set values of
                // their own.
                s.KeyboardSettings.SetDarkColors();
                // Opacity is set to 0.99 for this preset.
                s.KeyboardSettings.Opacity = 0.99;
                s.KeyboardSettings.SuggestionsEnabled = true;
                s.KeyboardSettings.HighlightVowels = true;

                // Turns off mouse, tapping and hardware-keyboard input in the keyboard-wide
                // settings. Every keyboard built from this preset receives those settings.
                s.KeyboardSettings.MouseAndTappingEnabled = false;
                s.KeyboardSettings.HardwareKeyboardEnabled = false;

                // Qwerty, Molecular and Blob each get the same three changes: progress bars on
                // buttons, the QwertyPolish layout and the suggestions panel above the keys.
                // DoubleQwerty keeps the layout of its Default.
                s.QwertyKeyboardAdditionalSettings.ShowButtonProgressBars = true;
                // The layout is fetched from the enum value; Save and Load carry it through
                // ButtonsLayoutValueConverter.
                s.QwertyKeyboardAdditionalSettings.ButtonsLayout = ButtonsLayout.GetButtonsLayout(ButtonsLayoutType.QwertyPolish);
                s.QwertyKeyboardAdditionalSettings.SuggestionsPosition = ButtonsKeyboardSettings.SuggestionsPanelPosition.Above;

                // Fixation detection uses PDM here, with a maximum dispersion of 50 on each axis
                // and at least 20 samples per fixation.
                s.EventsRuntimeAnalysisSettings.EventsAnalysisMethod = GazeEventsAnalysisMethod.PDM;
                // Both axes get the same limit, so a fixation may spread up to 50 horizontally and
                // 50 vertically.
                s.EventsRuntimeAnalysisSettings.PDM_MaximalDispersionX = 50;
                s.EventsRuntimeAnalysisSettings.PDM_MaximalDispersionY = 50;
                s.EventsRuntimeAnalysisSettings.PDM_MinimalFixationNumberOfSamples = 20;

                // Molecular repeats the Qwerty changes.
                s.MolecularKeyboardAdditionalSettings.ShowButtonProgressBars = true;
                s.MolecularKeyboardAdditionalSettings.ButtonsLayout = ButtonsLayout.GetButtonsLayout(ButtonsLayoutType.QwertyPolish);
                s.MolecularKeyboardAdditionalSettings.SuggestionsPosition = ButtonsKeyboardSettings.SuggestionsPanelPosition.Above;

                // QuickWriting is set to 6 fields, 12 outer fields and an inner circle of relative
                // size 0.35.
                s.QuickWritingKeyboardAdditionaldSettings.NumberOfFields = 6;
                s.QuickWritingKeyboardAdditionaldSettings.NumberOfOuterFields = 12;
                s.QuickWritingKeyboardAdditionaldSettings.RelativeSizeOfInnerCircle = 0.35f;

                // Blob repeats the Qwerty changes.
                s.BlobKeyboardAdditionalSettings.ShowButtonProgressBars = true;
                s.BlobKeyboardAdditionalSettings.ButtonsLayout = ButtonsLayout.GetButtonsLayout(ButtonsLayoutType.QwertyPolish);
                s.BlobKeyboardAdditionalSettings.SuggestionsPosition = ButtonsKeyboardSettings.SuggestionsPanelPosition.Above;

                // Nothing here saves the preset. A profile keeps it only after Save is called on
                // the returned object.
                return s;
            }
        }

        /// <summary>
        /// The return value is typed object, so callers must cast it to the settings class that
        /// matches the keyboard type. Unknown types throw instead of returning null.
        /// </summary>
        public object GetKeyboardAdditionalSettings(GazeKeyboardType keyboardType)
        {
            // Each listed keyboard type maps to exactly one group. A value outside the listed
            // members, such as a cast 5, falls out of the switch to the throw.
            switch (keyboardType)
            {
                case GazeKeyboardType.Qwerty:
                    return this.QwertyKeyboardAdditionalSettings;
                case GazeKeyboardType.DoubleQwerty:
                    return this.DoubleQwertyKeyboardAdditionalSettings;

                case GazeKeyboardType.QuickWriting:
                    return this.QuickWritingKeyboardAdditionaldSettings;
                case GazeKeyboardType.EyeWrite:
                    return this.EyeWriteKeyboardAdditionalSettings;

                case GazeKeyboardType.Molecular:
                    return this.MolecularKeyboardAdditionalSettings;
                case GazeKeyboardType.Blob:
                    return this.BlobKeyboardAdditionalSettings;

                case GazeKeyboardType.TwoStep:
                    return this.TwoStepKeyboardAdditionalSettings;

                case GazeKeyboardType.ShortMessages:
                    return this.ShortMessagesKeyboardAdditionalSettings;

                case GazeKeyboardType.Circle:
                    return this.CircleKeyboardAdditionalSettings;
            }
            // Throws a plain Exception with the same message that CreateGazeKeyboard uses for an
            // unknown type.
            throw new Exception("Not recognized keyboard type");
        }

        #region saving and loading from files

        
        /// <summary>
        /// Save and Load share this method, so files written one way can only be read back after
        /// the same choice here.
        /// </summary>
        private const StoringMethod storingMethod = StoringMethod.Binary;
        /// <summary>
        /// Each constant is a group's file name stem, which Save and Load both use. Renaming one
        /// makes Load return null for profiles saved under the old name, because its File.Exists
        /// check then fails.
        /// </summary>
        public const string TextEntrySettingsName = "TextEntrySettings";
        public const string KeyboardSettingsName = "KeyboardSettings";
        public const string QwertyKeyboardAdditionalSettingsName = "QwertyKeyboardAdditionalSettings";
        public const string DoubleQwertyKeyboardAdditionalSettingsName = "DoubleQwertyKeyboardAdditionalSettings";
        public const string QuickWritingKeyboardAdditionalSettingsName = "QuickWritingKeyboardAdditionalSettings";
        public const string EyeWriteKeyboardAdditionalSettingsName = "EyeWriteKeyboardAdditionalSettings";
        public const string MolecularKeyboardAdditionalSettingsName = "MolecularKeyboardAdditionalSettings";
        public const string BlobKeyboardAdditionalSettingsName = "BlobKeyboardAdditionalSettings";
        public const string TwoStepKeyboardAdditionalSettingsName = "TwoStepKeyboardAdditionalSettings";
        public const string ShortMessagesKeyboardAdditionalSettingsName = "ShortMessagesKeyboardAdditionalSettings";
        public const string CircleKeyboardAdditionalSettingsName = "CircleKeyboardAdditionalSettings";
        public const string LevenshteinSearchingSettingsName = "LevenshteinSearchingSettings";

        /// <summary>
        /// Every group file of a profile lives in this one directory. Save creates it when it is
        /// missing; Load only checks each file.
        /// </summary>
        public static string GetSettingsDirectory(string profileName)
        {
            return SettingsHelper.GetSettingsSubdirectory(profileName);
        }

        /// <summary>
        /// For example, the name "KeyboardSettings" gives "KeyboardSettings.cfg" inside the
        /// profile's settings subdirectory.
        /// </summary>
        public static string GetSettingsFilePath(string settingsName, string profileName)
        {
            // The name is used as the file stem as it stands; only ".cfg" is appended.
            return Path.Combine(GetSettingsDirectory(profileName), settingsName + ".cfg");
        }

        /// <summary>
        /// These converters are passed to both Save and Load so that Color, Font and ButtonsLayout
        /// members read back as the same values they were written as.
        /// </summary>
        private static List<ISettingsValueConverter> getMemberConverters()
        {
            // A new list is built on each call, so Save and Load never share converter instances.
            return new List<ISettingsValueConverter>() 
            { 
                new ColorValueConverter(),
                new FontValueConverter(),
                new ButtonsLayoutValueConverter()
            };
        }

        /// <summary>
        /// Returns null if any one of the settings files is missing or any load throws, so a caller
        /// never gets a partly filled object; the caller then has to fall back to a preset itself.
        /// </summary>
        public static GazeTextEntrySettings Load(string profileName)
        {
            // One list serves all twelve loads below.
            var converters = getMemberConverters();

            // Every load below sits inside this try, so any failure lands in the single catch at
            // the end.
            try
            {
                // SmoothingFilter and EventsRuntimeAnalysisSettings are not among the saved files,
                // so after a load they keep the values of Default.
                GazeTextEntrySettings settingsObject = Default;

                //TextEntrySettings
                string filePath = GetSettingsFilePath(TextEntrySettingsName, profileName);
                // Files are checked in the same order Save writes them, and the first missing one
                // ends the load. For example, if only CircleKeyboardAdditionalSettings.cfg is
                // absent, the ten files before it are read and then dropped.
                if (!File.Exists(filePath))
                    return null;
                // The base file is read as BaseGazeTextEntrySettings and its five fields are
                // copied one by one, because the persisted type carries only those fields and not
                // the per-keyboard settings.
                var baseSettings = SettingsManager<BaseGazeTextEntrySettings>.Load(storingMethod, filePath, converters, false, true, CultureInfo.InvariantCulture).GetSettingsObject();
                // KeyboardType comes back from the file, so CreateGazeKeyboard builds the keyboard
                // that was saved, not the Qwerty of Default.
                settingsObject.KeyboardType = baseSettings.KeyboardType;
                settingsObject.UseVoiceFeedback = baseSettings.UseVoiceFeedback;
                settingsObject.PreferFixationOverDwellTime = baseSettings.PreferFixationOverDwellTime;
                settingsObject.VocabularySearchMethod = baseSettings.VocabularySearchMethod;
                settingsObject.TimerIntervalMiliseconds = baseSettings.TimerIntervalMiliseconds;

                //KeyboardSettings
                filePath = GetSettingsFilePath(KeyboardSettingsName, profileName);
                if (!File.Exists(filePath))
                    return null;
                // Each group is read with the same storing method, converters and invariant
                // culture that Save used, so numbers parse the same whatever the machine's locale.
                var keyboardSettings = SettingsManager<GazeKeyboardSettings>.Load(storingMethod, filePath, converters, false, true, CultureInfo.InvariantCulture);

                // The loaded group replaces the Default group as a whole; nothing is merged.
                settingsObject.KeyboardSettings = keyboardSettings.GetSettingsObject();

                //QwertyKeyboardAdditionalSettings
                filePath = GetSettingsFilePath(QwertyKeyboardAdditionalSettingsName, profileName);
                if (!File.Exists(filePath))
                    return null;
                var qwertyKeyboardAdditionalSettings = SettingsManager<ButtonsKeyboardSettings>.Load(storingMethod, filePath, converters, false, true, CultureInfo.InvariantCulture);
                // The Qwerty, DoubleQwerty and Molecular files are all read as
                // ButtonsKeyboardSettings; only the file name tells them apart.
                settingsObject.QwertyKeyboardAdditionalSettings = qwertyKeyboardAdditionalSettings.GetSettingsObject();

                //DoubleQwertyKeyboardAdditionalSettings
                filePath = GetSettingsFilePath(DoubleQwertyKeyboardAdditionalSettingsName, profileName);
                if (!File.Exists(filePath))
                    return null;
                var doubleQwertyKeyboardAdditionalSettings = SettingsManager<ButtonsKeyboardSettings>.Load(storingMethod, filePath, converters, false, true, CultureInfo.InvariantCulture);
                settingsObject.DoubleQwertyKeyboardAdditionalSettings = doubleQwertyKeyboardAdditionalSettings.GetSettingsObject();

                //QuickWritingKeyboardAdditionalSettings
                filePath = GetSettingsFilePath(QuickWritingKeyboardAdditionalSettingsName, profileName);
                if (!File.Exists(filePath))
                    return null;
                var quickWritingKeyboardAdditionalSettings = SettingsManager<QuickWritingKeyboardSettings>.Load(storingMethod, filePath, converters, false, true, CultureInfo.InvariantCulture);
                settingsObject.QuickWritingKeyboardAdditionaldSettings = quickWritingKeyboardAdditionalSettings.GetSettingsObject();

                //EyeWriteKeyboardAdditionalSettings
                filePath = GetSettingsFilePath(EyeWriteKeyboardAdditionalSettingsName, profileName);
                if (!File.Exists(filePath))
                    return null;
                var eyeWriteKeyboardAdditionalSettings = SettingsManager<EyeWriteKeyboardSettings>.Load(storingMethod, filePath, converters, false, true, CultureInfo.InvariantCulture);
                settingsObject.EyeWriteKeyboardAdditionalSettings = eyeWriteKeyboardAdditionalSettings.GetSettingsObject();

                //MolecularKeyboardAdditionalSettings
                filePath = GetSettingsFilePath(MolecularKeyboardAdditionalSettingsName, profileName);
                if (!File.Exists(filePath))
                    return null;
                var molecularKeyboardAdditionalSettings = SettingsManager<ButtonsKeyboardSettings>.Load(storingMethod, filePath, converters, false, true, CultureInfo.InvariantCulture);
                settingsObject.MolecularKeyboardAdditionalSettings = molecularKeyboardAdditionalSettings.GetSettingsObject();

                //BlobKeyboardAdditionalSettings
                filePath = GetSettingsFilePath(BlobKeyboardAdditionalSettingsName, profileName);
                if (!File.Exists(filePath))
                    return null;
                var blobKeyboardAdditionalSettings = SettingsManager<BlobKeyboardSettings>.Load(storingMethod, filePath, converters, false, true, CultureInfo.InvariantCulture);
                settingsObject.BlobKeyboardAdditionalSettings = blobKeyboardAdditionalSettings.GetSettingsObject();
                
                //TwoStepKeyboardAdditionalSettings
                filePath = GetSettingsFilePath(TwoStepKeyboardAdditionalSettingsName, profileName);
                if (!File.Exists(filePath))
                    return null;
                var twoStepKeyboardAdditionalSettings = SettingsManager<TwoStepKeyboardSettings>.Load(storingMethod, filePath, converters, false, true, CultureInfo.InvariantCulture);
                settingsObject.TwoStepKeyboardAdditionalSettings = twoStepKeyboardAdditionalSettings.GetSettingsObject();

                //ShortMessagesKeyboardAdditionalSettings
                filePath = GetSettingsFilePath(ShortMessagesKeyboardAdditionalSettingsName, profileName);
                if (!File.Exists(filePath))
                    return null;
                var shortMessagesKeyboardAdditionalSettings = SettingsManager<ShortMessagesKeyboardSettings>.Load(storingMethod, filePath, converters, false, true, CultureInfo.InvariantCulture);
                settingsObject.ShortMessagesKeyboardAdditionalSettings = shortMessagesKeyboardAdditionalSettings.GetSettingsObject();

                //CircleKeyboardAdditionalSettings
                filePath = GetSettingsFilePath(CircleKeyboardAdditionalSettingsName, profileName);
                if (!File.Exists(filePath))
                    return null;
                var circleKeyboardAdditionalSettings = SettingsManager<CircleKeyboardSettings>.Load(storingMethod, filePath, converters, false, true, CultureInfo.InvariantCulture);
                settingsObject.CircleKeyboardAdditionalSettings = circleKeyboardAdditionalSettings.GetSettingsObject();

                //LevenshteinSearchingSettings
                filePath = GetSettingsFilePath(LevenshteinSearchingSettingsName, profileName);
                if (!File.Exists(filePath))
                    return null;
                var levenshteinSearchingSettings = SettingsManager<LevenshteinSearchingSettings>.Load(storingMethod, filePath, converters, false, true, CultureInfo.InvariantCulture);
                // The Levenshtein group is read last, matching its place in Save.
                settingsObject.LevenshteinSearchingSettings = levenshteinSearchingSettings.GetSettingsObject();
                
                // Reached only when all twelve files exist and load without an exception.
                return settingsObject;
            }
            catch
            {
                // Any exception ends here with null, the same result as a missing file.
                return null;
            }
        }

        /// <summary>
        /// Writes one .cfg file per settings group into the profile directory, always in the same
        /// order, and Load expects every one of those names. Adding a group means adding it here,
        /// in Load and in the name constants.
        /// </summary>
        public void Save(string profileName)
        {
            // The converter list matches Load's, so each group's Color, Font and ButtonsLayout
            // values are written in the form Load expects.
            var converters = getMemberConverters();

            //create directory if no exist
            if (!Directory.Exists(GetSettingsDirectory(profileName)))
                Directory.CreateDirectory(GetSettingsDirectory(profileName));

            //TextEntrySettings
            SettingsManager<BaseGazeTextEntrySettings> mgr = new SettingsManager<BaseGazeTextEntrySettings>(
                this, storingMethod, GetSettingsFilePath(TextEntrySettingsName, profileName), converters, false, CultureInfo.InvariantCulture);
            // The whole object goes to a manager typed for the base class. Load reads this file
            // back as BaseGazeTextEntrySettings and copies its five values.
            mgr.Save();

            //KeyboardSettings
            SettingsManager<GazeKeyboardSettings> mgr2 = new SettingsManager<GazeKeyboardSettings>(
                this.KeyboardSettings, storingMethod, GetSettingsFilePath(KeyboardSettingsName, profileName), converters, false, CultureInfo.InvariantCulture);
            // Save has no try. An exception from any write stops the method, and the files already
            // written stay in place.
            mgr2.Save();

            //QwertyKeyboardAdditionalSettings
            SettingsManager<ButtonsKeyboardSettings> mgr3 = new SettingsManager<ButtonsKeyboardSettings>(
                this.QwertyKeyboardAdditionalSettings, storingMethod, GetSettingsFilePath(QwertyKeyboardAdditionalSettingsName, profileName), converters, false, CultureInfo.InvariantCulture);
            mgr3.Save();

            //DoubleQwertyKeyboardAdditionalSettings
            SettingsManager<ButtonsKeyboardSettings> mgr3b = new SettingsManager<ButtonsKeyboardSettings>(
                this.DoubleQwertyKeyboardAdditionalSettings, storingMethod, GetSettingsFilePath(DoubleQwertyKeyboardAdditionalSettingsName, profileName), converters, false, CultureInfo.InvariantCulture);
            // DoubleQwerty is written between Qwerty and QuickWriting, the same position it has in
            // Load.
            mgr3b.Save();

            //QuickWritingKeyboardAdditionalSettings
            SettingsManager<QuickWritingKeyboardSettings> mgr4 = new SettingsManager<QuickWritingKeyboardSettings>(
                this.QuickWritingKeyboardAdditionaldSettings, storingMethod, GetSettingsFilePath(QuickWritingKeyboardAdditionalSettingsName, profileName), converters, false, CultureInfo.InvariantCulture);
            mgr4.Save();

            //EyeWriteKeyboardAdditionalSettings
            SettingsManager<EyeWriteKeyboardSettings> mgr5 = new SettingsManager<EyeWriteKeyboardSettings>(
                this.EyeWriteKeyboardAdditionalSettings, storingMethod, GetSettingsFilePath(EyeWriteKeyboardAdditionalSettingsName, profileName), converters, false, CultureInfo.InvariantCulture);
            mgr5.Save();

            //MolecularKeyboardAdditionalSettings
            SettingsManager<ButtonsKeyboardSettings> mgr6 = new SettingsManager<ButtonsKeyboardSettings>(
                this.MolecularKeyboardAdditionalSettings, storingMethod, GetSettingsFilePath(MolecularKeyboardAdditionalSettingsName, profileName), converters, false, CultureInfo.InvariantCulture);
            mgr6.Save();

            //BlobKeyboardAdditionalSettings
            SettingsManager<BlobKeyboardSettings> mgr7 = new SettingsManager<BlobKeyboardSettings>(
                this.BlobKeyboardAdditionalSettings, storingMethod, GetSettingsFilePath(BlobKeyboardAdditionalSettingsName, profileName), converters, false, CultureInfo.InvariantCulture);
            mgr7.Save();

            //TwoStepKeyboardAdditionalSettings
            SettingsManager<TwoStepKeyboardSettings> mgr8 = new SettingsManager<TwoStepKeyboardSettings>(
                this.TwoStepKeyboardAdditionalSettings, storingMethod, GetSettingsFilePath(TwoStepKeyboardAdditionalSettingsName, profileName), converters, false, CultureInfo.InvariantCulture);
            mgr8.Save();

            //ShortMessagesKeyboardAdditionalSettings
            SettingsManager<ShortMessagesKeyboardSettings> mgr9 = new SettingsManager<ShortMessagesKeyboardSettings>(
                this.ShortMessagesKeyboardAdditionalSettings, storingMethod, GetSettingsFilePath(ShortMessagesKeyboardAdditionalSettingsName, profileName), converters, false, CultureInfo.InvariantCulture);
            mgr9.Save();

            //CircleKeyboardAdditionalSettings
            SettingsManager<CircleKeyboardSettings> mgr10 = new SettingsManager<CircleKeyboardSettings>(
                this.CircleKeyboardAdditionalSettings, storingMethod, GetSettingsFilePath(CircleKeyboardAdditionalSettingsName, profileName), converters, false, CultureInfo.InvariantCulture);
            mgr10.Save();

            //LevenshteinSearchingSettings
            SettingsManager<LevenshteinSearchingSettings> mgr11 = new SettingsManager<LevenshteinSearchingSettings>(
                this.LevenshteinSearchingSettings, storingMethod, GetSettingsFilePath(LevenshteinSearchingSettingsName, profileName), converters, false, CultureInfo.InvariantCulture);
            // Levenshtein settings are written last. SmoothingFilter and
            // EventsRuntimeAnalysisSettings are never written.
            mgr11.Save();
        } 
        #endregion

        /// <summary>
        /// Each case feeds its keyboard only the members that keyboard's constructor takes.
        /// PreferFixationOverDwellTime only matters for Qwerty.
        /// </summary>
        public static IGazeKeyboard CreateGazeKeyboard(GazeTextEntrySettings settings, Control container = null)
        {
            // Each case that breaks out of the switch assigns it.
            IGazeKeyboard gazeKeyboard = null;

            switch (settings.KeyboardType)
            {
                // Only this case reads PreferFixationOverDwellTime.
                case GazeKeyboardType.Qwerty:
                    {
                        // The dwell-time variant gets the smoothing filter and the container. The
                        // fixation variant gets the event-analysis settings and the timer interval
                        // instead.
                        if (!settings.PreferFixationOverDwellTime)
                            gazeKeyboard = new DwellTimeButtonKeyboard(
                                settings.KeyboardSettings,
                                settings.SmoothingFilter,
                                settings.QwertyKeyboardAdditionalSettings,
                                settings.VocabularySearchMethod,
                                settings.LevenshteinSearchingSettings,
                                 container);
                        else
                            gazeKeyboard = new FixationButtonKeyboard(
                                settings.KeyboardSettings,
                                settings.QwertyKeyboardAdditionalSettings,
                                settings.VocabularySearchMethod,
                                settings.LevenshteinSearchingSettings,
                                settings.EventsRuntimeAnalysisSettings,
                                settings.TimerIntervalMiliseconds);
                    } break;

                case GazeKeyboardType.DoubleQwerty:
                    {
                        // The container is not passed here, so the DoubleQwerty keyboard is always
                        // created with null even when a container is given.
                        gazeKeyboard = new DoubleButtonsKeyboard(settings.KeyboardSettings, settings.SmoothingFilter, settings.DoubleQwertyKeyboardAdditionalSettings, settings.VocabularySearchMethod, settings.LevenshteinSearchingSettings, null);
                    } break;

                case GazeKeyboardType.QuickWriting:
                    {
                        // QuickWriting, EyeWrite, TwoStep, ShortMessages and Circle receive the
                        // caller's container, which may be null by default.
                        gazeKeyboard = new QuickWritingKeyboard(settings.KeyboardSettings, settings.SmoothingFilter, settings.QuickWritingKeyboardAdditionaldSettings, settings.VocabularySearchMethod, settings.LevenshteinSearchingSettings, container);
                    } break;

                case GazeKeyboardType.EyeWrite:
                    {
                        // EyeWrite takes neither a search method nor Levenshtein settings.
                        gazeKeyboard = new EyeWriteKeyboard(settings.KeyboardSettings, settings.SmoothingFilter, settings.EyeWriteKeyboardAdditionalSettings, container);
                    } break;

                case GazeKeyboardType.Molecular:
                    {
                        // Molecular and Blob take their group before the smoothing filter, and the
                        // timer interval in place of a container. Argument order differs between
                        // keyboard classes, so each call must match its own constructor.
                        gazeKeyboard = new MolecularKeyboard(
                            settings.KeyboardSettings,
                            settings.MolecularKeyboardAdditionalSettings,
                            settings.SmoothingFilter,
                            settings.VocabularySearchMethod,
                            settings.LevenshteinSearchingSettings,
                            settings.TimerIntervalMiliseconds);
                    } break;

                case GazeKeyboardType.Blob:
                    {
                        gazeKeyboard = new BlobKeyboard(settings.KeyboardSettings, settings.BlobKeyboardAdditionalSettings, settings.SmoothingFilter, settings.VocabularySearchMethod, settings.LevenshteinSearchingSettings, settings.TimerIntervalMiliseconds);
                    } break;

                case GazeKeyboardType.TwoStep:
                    {
                        // TwoStep, like Circle, takes the group before the filter and the
                        // container last.
                        gazeKeyboard = new TwoStepKeyboard(settings.KeyboardSettings, settings.TwoStepKeyboardAdditionalSettings, settings.SmoothingFilter, settings.VocabularySearchMethod, settings.LevenshteinSearchingSettings, container);
                    } break;

                case GazeKeyboardType.ShortMessages:
                    {
                        // ShortMessages gets no search method and no Levenshtein settings.
                        gazeKeyboard = new ShortMessagesKeyboard(settings.KeyboardSettings, settings.ShortMessagesKeyboardAdditionalSettings, settings.SmoothingFilter,container);
                    } break;

                case GazeKeyboardType.Circle:
                    {
                        // Circle takes the full set of search settings and the caller's container.
                        gazeKeyboard = new CircleKeyboard(settings.KeyboardSettings, settings.CircleKeyboardAdditionalSettings, settings.SmoothingFilter, settings.VocabularySearchMethod, settings.LevenshteinSearchingSettings, container);
                    } break;

                // The switch throws on any type it does not list, so gazeKeyboard is never null
                // when it reaches the next line.
                default: throw new Exception("Not recognized keyboard type");
            }

            // Voice feedback is set on the built keyboard after construction, in the same way for
            // every type.
            gazeKeyboard.VoiceFeedback = settings.UseVoiceFeedback;

            //return
            return gazeKeyboard;
        }

        

    }
}
