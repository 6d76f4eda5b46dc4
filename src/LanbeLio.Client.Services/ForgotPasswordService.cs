#pragma warning disable 1591

namespace LanbeLio.Client.Services {
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	using System.Web.Services.Protocols;
	using LanbeLio.Client.Services.Objects;
	using System.Threading;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.312")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="ForgotPasswordServiceSoap", Namespace="https://www.lanbelio.com/MELMEFENDotNet/ForgotPassword.asmx")]
	public class ForgotPasswordService : PlugService {
		
		private System.Threading.SendOrPostCallback SendMailOperationCompleted;
		
		/// <remarks/>
		public ForgotPasswordService() : base("ForgotPassword.asmx")
		{ }
        /// <remarks/>
		public event SendMailCompletedEventHandler SendMailCompleted;
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lanbelio.com/MELMEFENDotNet/ForgotPassword.asmx/SendMail", RequestNamespace="https://www.lanbelio.com/MELMEFENDotNet/ForgotPassword.asmx", ResponseNamespace="https://www.lanbelio.com/MELMEFENDotNet/ForgotPassword.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public ForgotPasswordStatus SendMail(string username) {
			object[] results = this.Invoke("SendMail", new object[] {
						username});
			return ((ForgotPasswordStatus)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginSendMail(string username, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("SendMail", new object[] {
						username}, callback, asyncState);
		}
		
		/// <remarks/>
		public ForgotPasswordStatus EndSendMail(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((ForgotPasswordStatus)(results[0]));
		}

		/// <remarks/>
		public void SendMailAsync(string username) {
			this.SendMailAsync(username, null);
		}
		
		/// <remarks/>
		public void SendMailAsync(string username, object userState) {
			if ((this.SendMailOperationCompleted == null)) {
				this.SendMailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendMailOperationCompleted);
			}
			this.InvokeAsync("SendMail", new object[] {
						username}, this.SendMailOperationCompleted, userState);
		}
		
		private void OnSendMailOperationCompleted(object arg) {
			if ((this.SendMailCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.SendMailCompleted(this, new SendMailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		/// <remarks/>
		public new void CancelAsync(object userState) {
			base.CancelAsync(userState);
		}
	}
}

#pragma warning restore 1591
