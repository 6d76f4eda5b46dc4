/*
 * Wraps a web service client type in a remoting proxy so that each call runs on a real instance
 * that uses the shared cookie jar. A call that fails with an authentication fault is retried once
 * after logging in again. GetAuthenticatedService builds the proxy, and the constructor creates
 * and attaches the real object. Invoke forwards each message through _Invoke and checks the fault
 * in the returned message. SAML users renew through the login manager; everyone else goes through
 * Authenticate with stored credentials, MAC address and an optional expense code.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Web.Services.Protocols;
using System.Xml;

using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;

namespace LanbeLio.Client.Services
{
	/// <summary>
	/// This proxy performs the authentication necessary for remote services.
	/// </summary>
	public class PlugEnsureLoginProxy : RealProxy
	{
		/// <summary>
		/// Compared with SoapException.Code in Invoke; it carries no namespace, so only a fault
		/// code with this name and no namespace matches.
		/// </summary>
		private static XmlQualifiedName _authEx = new XmlQualifiedName("AuthenticationException");

		/// <summary>
		/// Gets a service that first performs authenticaton.
		/// </summary>
		/// <typeparam name="T">The authenticated service.</typeparam>
		/// <returns></returns>
		static public T GetAuthenticatedService<T>()
		{
			// Casting the transparent proxy to T makes every member call on the result pass
			// through Invoke below.
			return (T)new PlugEnsureLoginProxy(typeof(T)).GetTransparentProxy();
		}

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="classToProxy"></param>
		public PlugEnsureLoginProxy(Type classToProxy)
			: base(classToProxy)
		{
			// check for correct object
			if (!classToProxy.IsMarshalByRef)
				throw new ArgumentException("The class to proxy must be a MarshalByRefObject.");

			// create the requested object
			MarshalByRefObject objToAttachServerTo = (MarshalByRefObject)Activator.CreateInstance(classToProxy);

			// Has to come before the CookieContainer assignment below, because that property set
			// travels through Invoke to the attached server.
			AttachServer(objToAttachServerTo);

			HttpWebClientProtocol prox = ((HttpWebClientProtocol)this.GetTransparentProxy());
			// Authenticate uses this same container, so a session cookie it receives is sent on
			// the retried call.
			prox.CookieContainer = CookieJar.Get();
		}

		/// <summary>
		/// Invoke a service method.
		/// </summary>
		/// <param name="msg"></param>
		/// <returns></returns>
		public override IMessage Invoke(IMessage msg)
		{
			// Filled only when verbose tracing is on, and the exit trace is written only in that
			// same case.
			string methodName = null;
			if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
			{
				if (msg.Properties.Contains("__MethodName"))
				{
					methodName = msg.Properties["__MethodName"].ToString();
				}
				TraceLogger.Instance.Get(TraceCategory.Web).TraceEvent(TraceEventType.Verbose, 119, this.GetProxiedType().ToString() + "." + methodName + "() - Enter");
			}
			IMethodReturnMessage rm = _Invoke(msg);
			SoapException sex = rm.Exception as SoapException;
			if (sex != null)
			{
				// An auth failure is recognised by the fault code or by either 401 text in the
				// message. There is only one retry: if the second call fails, its message is
				// returned as is.
				if (sex.Code == _authEx || sex.Message.Contains("(401) Unauthorized") || sex.Message.Contains("401: Unauthorized"))
				{
					//check to see if user is SAML and EnsureLogin accordingly
					if(LoginManagerFactory.GetLoginManager().IsSAMLUser)
					{
						LoginManagerFactory.GetLoginManager().RenewMeldeDexSession = true;
						LoginManagerFactory.GetLoginManager().EnsureLogin(true);
					}
					else
					{
						//authenticate
						this.Authenticate();
					}
					//re-invoke
					rm = _Invoke(msg);
				}
			}

			if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
			{
				TraceLogger.Instance.Get(TraceCategory.Web).TraceEvent(TraceEventType.Verbose, 120, this.GetProxiedType().ToString() + "." + methodName + "() - Exit");
			}
			return rm;
		}

		private IMethodReturnMessage _Invoke(IMessage msg)
		{
			// ExecuteMessage puts an exception thrown by the target into the return message
			// instead of throwing it, which is why Invoke reads rm.Exception.
			return RemotingServices.ExecuteMessage(GetUnwrappedServer(), (IMethodCallMessage)msg);
		}

		/// <summary>
		/// Get the expense code to send to methods that require it.
		/// </summary>
		/// <returns></returns>
		protected virtual string GetExpenseCode()
		{
			return WebUtility.HtmlEncode(ExpenseCodeManager.Default.GetExpenseCode());
		}

		/// <summary>
		/// Authenticate.
		/// </summary>
		/// <exception cref="WebException">If the user could not log in.</exception>
		protected void Authenticate()
		{
			if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
			{
				TraceLogger.Instance.Get(TraceCategory.Web).TraceEvent(TraceEventType.Verbose, 121, "LanbeLio.Client.Services.PlugEnsureLoginProxy.Authenticate() - Enter");
			}
			AuthenticateService auth = new AuthenticateService();
			auth.CookieContainer = CookieJar.Get();
			string userName = RegistryOfficeSettings.Default.Username;
			string encPassword = RegistryOfficeSettings.Default.EncryptedPassword;
			string mac = MachineInformation.GetMacAddress();
			string expenseCode = GetExpenseCode();
			// A false result becomes a WebException that leaves Invoke without any retry.
			if (!Authenticate(auth, userName, encPassword, mac, expenseCode))
			{
				throw new WebException("Could not log in.");
			}
			if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
			{
				TraceLogger.Instance.Get(TraceCategory.Web).TraceEvent(TraceEventType.Verbose, 122, "LanbeLio.Client.Services.PlugEnsureLoginProxy.Authenticate() - Exit");
			}
		}

		internal static bool Authenticate(AuthenticateService auth, string userName, string pwd, string MACAddress, string expenseCode)
		{
			// A null or empty expense code selects the plain login call. Otherwise the
			// expense-code variant is used, and both pass the process name from settings.
			if (string.IsNullOrEmpty(expenseCode))
			{
				return auth.PluginWebServiceAuth(userName, pwd, MACAddress, RegistryOfficeSettings.Default.ProcessName);
			}
			else
			{
				return auth.PluginWebServiceAuthExpCode(userName, pwd, MACAddress, expenseCode, RegistryOfficeSettings.Default.ProcessName);
			}
		}
	}
}
