using System;
using System.Web;
using System.Web.Services.Protocols;
using System.Security;
using System.Windows.Forms;
using FENDALIO.Utilities.Helper;
using LanbeLio.Web.Services;

namespace LanbeLio.Client.Services
{
	///<summary>
	/// A SoapExtensionAttribute used to identify the PlugTraceExtension object.
	///</summary>
	internal class PlugTraceAttribute : SoapExtensionAttribute
	{
		private int _priority = 1;

		public override Type ExtensionType
		{
			get { return typeof(PlugTraceExtension); }
		}

		public override int Priority
		{
			get { return _priority; }
			set { _priority = 1; }
		}
	}

	/// <summary>
	/// This is a tracing tool used for debugging.  By adding the PlugTraceAttribute to a web
	/// service proxy, you can capture the contents of the SOAP messages to a file when SOAP
	/// logging is enabled in the settings.
	/// </summary>
	public class PlugTraceExtension : TraceExtension
	{
		/// <summary>
		/// Static, so the prompt is shown at most once for all instances.
		/// </summary>
		static bool _showedPrompt;

		protected override bool IsEnabled()
		{
			// DebugSoap alone decides whether tracing runs; the prompt has no effect on the
			// result.
			if (RegistryOfficeSettings.Default.DebugSoap)
			{
				if (!_showedPrompt)
				{
					_showedPrompt = true;
					// The message box blocks the calling thread until the user dismisses it.
					MessageBox.Show("SOAP logging is enabled:" + Environment.NewLine + FileName, "S&P LanbeLio",
									MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return true;
			}
			return false;
		}
	}
}
