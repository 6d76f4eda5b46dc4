using System.IO;

namespace LanbeLio.Client.Settings
{
    /// <summary>
    /// Settings kept in one XML file at a path.
    /// </summary>
    public abstract class XmlFileSettings : XmlSettingsBase
    {
        protected XmlFileSettings(string settingsFilePath)
        {
            SettingsFilePath = settingsFilePath;
        }

        public string SettingsFilePath { get; private set; }

        /// <summary>
        /// Gives the file's content, or null when there is no file yet.
        /// </summary>
        protected override Stream OpenXmlSettings()
        {
            if (!File.Exists(SettingsFilePath))
                return null;
            return new MemoryStream(File.ReadAllBytes(SettingsFilePath));
        }

        /// <summary>
        /// Writes the settings to the file; values not changed in memory keep those of the file.
        /// </summary>
        protected override void SaveXmlSettings()
        {
            EnsureLoaded();
            using (var stream = new FileStream(SettingsFilePath, FileMode.Create, FileAccess.Write))
            {
                SaveXmlSettings(stream);
            }
        }
    }
}
