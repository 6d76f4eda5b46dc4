#pragma warning disable 1591

namespace LanbeLio.Client.Services {
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	using System.Web.Services.Protocols;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="AuthenticateSoap", Namespace="https://www.lanbelio.com/MELMEFENDotNet/Authenticate.asmx")]
	public class AuthenticateService : PlugService {
		
		/// <remarks/>
		public AuthenticateService() : base("Authenticate.asmx")
		{ }
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lanbelio.com/MELMEFENDotNet/Authenticate.asmx/PluginWebServiceAuth", RequestNamespace="https://www.lanbelio.com/MELMEFENDotNet/Authenticate.asmx", ResponseNamespace="https://www.lanbelio.com/MELMEFENDotNet/Authenticate.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool PluginWebServiceAuth(string userName, string encPassword, string macAddress, string processName) {
			object[] results = this.Invoke("PluginWebServiceAuth", new object[] {
						userName,
						encPassword,
						macAddress,
						processName});
			return ((bool)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lanbelio.com/MELMEFENDotNet/Authenticate.asmx/PluginWebServiceAuthExpCode", RequestNamespace="https://www.lanbelio.com/MELMEFENDotNet/Authenticate.asmx", ResponseNamespace="https://www.lanbelio.com/MELMEFENDotNet/Authenticate.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool PluginWebServiceAuthExpCode(string userName, string encPassword, string macAddress, string expenseCode, string processName) {
			object[] results = this.Invoke("PluginWebServiceAuthExpCode", new object[] {
						userName,
						encPassword,
						macAddress,
						expenseCode,
						processName});
			return ((bool)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lanbelio.com/MELMEFENDotNet/Authenticate.asmx/Logout", RequestNamespace="https://www.lanbelio.com/MELMEFENDotNet/Authenticate.asmx", ResponseNamespace="https://www.lanbelio.com/MELMEFENDotNet/Authenticate.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void Logout() {
			this.Invoke("Logout", new object[0]);
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lanbelio.com/MELMEFENDotNet/Authenticate.asmx/NoOp", RequestNamespace="https://www.lanbelio.com/MELMEFENDotNet/Authenticate.asmx", ResponseNamespace="https://www.lanbelio.com/MELMEFENDotNet/Authenticate.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool NoOp() {
			object[] results = this.Invoke("NoOp", new object[0]);
			return ((bool)(results[0]));
		}
	}
}

#pragma warning restore 1591
