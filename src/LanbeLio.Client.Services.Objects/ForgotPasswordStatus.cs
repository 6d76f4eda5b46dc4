#pragma warning disable 1591

namespace LanbeLio.Client.Services.Objects {
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.312")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.lanbelio.com/MELMEFENDotNet/ForgotPassword.asmx")]
	public enum ForgotPasswordStatus {
		
		/// <remarks/>
		Success,
		
		/// <remarks/>
		UserNotFound,
	}
}

#pragma warning restore 1591
