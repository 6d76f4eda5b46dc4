namespace LanbeLio.Client.Services {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    public delegate void PluginWebServiceAuthExpCodeCompletedEventHandler(object sender, PluginWebServiceAuthExpCodeCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.312")]
    public delegate void SendMailCompletedEventHandler(object sender, SendMailCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    public delegate void UpdateExpenseCodeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
