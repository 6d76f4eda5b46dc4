using System;
using System.Net;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;
using FENDALIO.Logging;
using LanbeLio.Client.Net;
using FENDALIO.Utilities.Helper;

namespace LanbeLio.Client.Services
{
	/// <summary>
	/// Serves as the base class for the plug-in's web services.
	/// </summary>
	[WebServiceBinding(Namespace = "http://www.lanbelio.com/PlugService", Name = "PlugService")]
	public class PlugService : SoapHttpClientProtocol
	{
		/// <summary>
		/// Gets or sets a value indicating whether to suppress the proxy prompt.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if to suppress the proxy prompt; otherwise, <c>false</c>.
		/// </value>
		public bool SuppressProxyPrompt { get; set; }
		
		/// <summary>
		/// Segment one of url structure. This is the portion immediately after the host
		/// in the URL used to access the service.
		/// </summary>
		public string UrlSegmentOne
		{
			get { return "MELMEFENDotNet"; }
		}

		/// <summary>
		/// Segment two of url structure. This is the portion of the URL after the first
		/// segment ("MELMEFENDotNet") and BEFORE ProdVers (e.g., 5310).
		/// If this is not set, then the URLs still end with ProdVers/WebServiceName followed
		/// by their respective Soap method names.
		/// <para>
		/// Setting this property, e.g., UrlSegmentTwo = "foo", puts "/foo" after the first segment and before
		/// ProdVers in the URL used in accessing the service.
		/// </para>
		/// </summary>
		public string UrlSegmentTwo { get; set; }

		/// <summary>
		/// Gets or sets the name of the web service.
		/// </summary>
		/// <value>
		/// The name of the web service.
		/// </value>
		public string WebServiceName { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="PlugService"/> class.
		/// </summary>
		/// <param name="webServiceName">Name of the web service.</param>
		public PlugService(string webServiceName)
			: this(null, webServiceName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PlugService"/> class.
		/// </summary>
		/// <param name="urlSegmentTwo">The url segment two.</param>
		/// <param name="webServiceName">Name of the web service.</param>
		public PlugService(string urlSegmentTwo, string webServiceName)
		{
			UrlSegmentTwo = urlSegmentTwo;
			WebServiceName = webServiceName;
			// Built once here, after both segments are assigned. Changing UrlSegmentTwo or
			// WebServiceName later does not rebuild Url.
			Url = BuildServiceURL();
			SuppressProxyPrompt = false;
			UserAgent = "MELMEFEN Office Plug-In";
		}

		/// <summary>
		/// Builds the service URL.
		/// </summary>
		/// <returns></returns>
		private string BuildServiceURL()
		{

			// Example: segment two "foo", version 5310, service "ForgotPassword.asmx" gives
			// base/MELMEFENDotNet/foo/5310/ForgotPassword.asmx. With no segment two:
			// base/MELMEFENDotNet/5310/ForgotPassword.asmx.
			StringBuilder sb = new StringBuilder();
			sb.Append(HttpWebRequestUtilities.LanbeLioXmlUri);
			sb.Append("/").Append(UrlSegmentOne).Append("/");
			if (!string.IsNullOrEmpty(UrlSegmentTwo))
			{
				sb.Append(UrlSegmentTwo);
				sb.Append("/");
			}
			sb.Append(RegistryOfficeSettings.Default.Version.ToString());
			sb.Append("/");
			sb.Append(WebServiceName);
			return sb.ToString();
		}

		/// <summary>
		/// Invokes a method on the web service.
		/// </summary>
		/// <param name="methodName">Name of the method.</param>
		/// <param name="parameters">The method parameters.</param>
		/// <returns></returns>
		protected object[] Invoke(string methodName, object[] parameters)
		{
			object[] invokeResult = null;
			// No attempt limit. This repeats until a call returns, the user cancels, or an
			// exception escapes. Exceptions other than WebException are not caught and end the
			// loop at once.
			while(invokeResult == null)
			{
				try
				{
					// Read again on every attempt, so a retry uses whatever proxy is current after
					// HandleException has run.
					Proxy = HttpWebRequestUtilities.GetCurrentWebProxy(HttpWebRequestUtilities.LanbeLioXmlUri);
					if(Logger.Default.IsDebugEnabled)
					{
						string debugString = string.Format("Proxy details at StackTrace: '{0}'", Environment.StackTrace);
						var webProxy = (WebProxy) Proxy;
						if(webProxy != null && webProxy.Address != null)
						{
							debugString += string.Format("\nSetting WebProxy server with below details: \nHost: {0}\nPort: {1}\nUse default credentials: {2}",
														 webProxy.Address, webProxy.Address.Port,
													 webProxy.UseDefaultCredentials);
							if(webProxy.Credentials != null)
							{
								debugString += string.Format("\nProxy UserName: {0}\nDomain:{1}",
															 ((NetworkCredential) webProxy.Credentials).UserName,
															 ((NetworkCredential) webProxy.Credentials).Domain);
							}
							Logger.Default.Debug(debugString + "\nMethodName : " + methodName);
						}
						else
						{
							Logger.Default.Debug(debugString + "\nNo WebProxy Set\nMethodName : " + methodName);
						}
					}
					invokeResult = base.Invoke(methodName, parameters);
				}
				catch(WebException webExcep)
				{
					if(Logger.Default.IsDebugEnabled)
					{
						Logger.Default.Debug("Exception occured invoking the method : " + methodName + "\n" + webExcep.ToString());
					}
					// With the prompt suppressed, the failure goes straight to the caller with no
					// handling and no retry.
					if(SuppressProxyPrompt)
						throw webExcep;
					bool ignore;
					bool cancelLogin;
					// Anything HandleException does not throw or report as a cancel leads to
					// another attempt.
					HttpWebRequestUtilities.HandleException(webExcep, out ignore, out cancelLogin, HttpWebRequestUtilities.LanbeLioXmlUri.Scheme);
					// Stop retrying when the user cancels
					if (cancelLogin)
					{
						throw new UserCanceledException();
					}
				}
			}
			return invokeResult;
		}
	}
}
