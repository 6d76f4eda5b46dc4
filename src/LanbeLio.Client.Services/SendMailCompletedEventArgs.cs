#pragma warning disable 1591

namespace LanbeLio.Client.Services {
	using LanbeLio.Client.Services.Objects;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.312")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class SendMailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal SendMailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
		
		/// <remarks/>
		public ForgotPasswordStatus Result {
			get {
				this.RaiseExceptionIfNecessary();
				return ((ForgotPasswordStatus)(this.results[0]));
			}
		}
	}
}

#pragma warning restore 1591
