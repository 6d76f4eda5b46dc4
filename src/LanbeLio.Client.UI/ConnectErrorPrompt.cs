#region Using Directives

using System;
using System.Windows.Forms;

using LanbeLio.Client.Net;
using LanbeLio.Client.Regional;

using FENDALIO.Utilities.Helper;

#endregion

namespace LanbeLio.Client.UI
{
    public sealed partial class ConnectErrorPrompt : BaseForm
    {
        #region Public Properties

        /// <summary>
        /// Shared with the proxy-failure handling; Retry bumps its counter and Update Proxy passes
        /// it back unchanged.
        /// </summary>
        public ProxyConnectionFailedArgs ProxyConnectionFailedArgs { get; set;}

        /// <summary>
        /// Set true only by the Retry button.
        /// </summary>
        public Boolean UserRequestedRetry { get; set; }

        public Boolean ProxySettingsEntered { get; set; }

        /// <summary>
        /// Set only by the Cancel button, so callers can tell an explicit cancel from closing the
        /// dialog another way.
        /// </summary>
        public Boolean UserCanceled { get; private set; }
        #endregion Public Properties

        #region Public Construction

        /// <summary>
        /// Constructor for creating a new model dialog box which will be used to display
        /// information for reporting problems encountered when the add-in tries to
        /// access webservice resources and is stymied by problems associated with a proxy.
        /// </summary>
        public ConnectErrorPrompt(ProxyConnectionFailedArgs e)
        {
            this.ProxyConnectionFailedArgs = e;
            this.UserRequestedRetry = false;
            this.ProxySettingsEntered = false;
            this.UserCanceled = false;
            // Must run before UpdateProxy and Cancel are touched below, since it creates those
            // controls.
            InitializeComponent();

            // Disable the "Update Proxy" button if the user is already
            // going nuts with the wrong credentials
            this.UpdateProxy.Enabled =
                RegistryOfficeSettings.Default.ProxyStatusSsl != FENDALIO.Utilities.Enums.ProxyStatusCode.CredentialUpdatesExceeded
                &&
                !(RegistryOfficeSettings.Default.ProxyStatusSsl == FENDALIO.Utilities.Enums.ProxyStatusCode.CredentialUpdatesRequired
                && RegistryOfficeSettings.Default.ProxyStatusHttp == FENDALIO.Utilities.Enums.ProxyStatusCode.CredentialUpdatesExceeded);
                
            // Cancel gets focus so that pressing Enter does not retry or reopen proxy settings.
            this.Cancel.Focus();
        }

        /// <summary>
        /// Default constructor - may not be any good.
        /// </summary>
        private ConnectErrorPrompt()
        {

        }

        #endregion Public Construction

        #region Form Event Handlers

        private void Retry_Click(object sender, EventArgs e)
        {
            // Counted on the shared args before closing, so the caller sees the new retry count.
            ProxyConnectionFailedArgs.IncrementRetry();
            UserRequestedRetry = true;
            this.Close();
        }

        private void UpdateProxy_Click(object sender, EventArgs e)
        {
            // The prompt closes first, then the proxy-failure handling is raised again with the
            // same args. UserRequestedRetry and UserCanceled stay false on this path.
            this.Close();
            HttpWebRequestUtilities.OnProxyConnectionFailed(this.ProxyConnectionFailedArgs);
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            UserCanceled = true;
            this.Close();
        }

        #endregion
    }
}
