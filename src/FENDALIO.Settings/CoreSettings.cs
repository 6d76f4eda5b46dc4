using System.Configuration;
using System.IO;
using LanbeLio.Client;
using LanbeLio.Client.SAML;
using LanbeLio.Client.Settings;

namespace FENDALIO.Settings
{
    /// <summary>
    /// The add-in's core settings, kept in Settings.xml of the office settings folder and shared by the add-in's processes.
    /// </summary>
    public class CoreSettings : SynchronizedXmlFileSettings
    {
        public static readonly MelmefenSecurityProvider _melmefenSecurityProvider = new MelmefenSecurityProvider();

        private static readonly CoreSettings _instance =
            new CoreSettings(Path.Combine(_melmefenSecurityProvider.OfficeSettingsFolder, Constants.SETTINGS_XML_NAME));

        private CoreSettings(string settingsFilePath)
            : base(settingsFilePath)
        {
        }

        public static CoreSettings Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Whether the user's credentials were accepted by the server.
        /// </summary>
        [Setting]
        public bool IsValidMELMEFENUser
        {
            get { return (bool)this["IsValidMELMEFENUser"]; }
            set { this["IsValidMELMEFENUser"] = value; }
        }

        /// <summary>
        /// Whether the user is logged in to the server.
        /// </summary>
        [Setting]
        public bool IsMELMEFENLoggedIn
        {
            get { return (bool)this["IsMELMEFENLoggedIn"]; }
            set { this["IsMELMEFENLoggedIn"] = value; }
        }

        /// <summary>
        /// The SAML access token sent as the bearer of data requests.
        /// </summary>
        public string MelmefenAccessToken
        {
            get { return SAMLTokens.Default.SP_SAML_AT_COOKIE; }
        }
    }
}
