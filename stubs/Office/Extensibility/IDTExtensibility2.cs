// Stand-in for Excel, the host (Extensibility.dll: IDTExtensibility2), for this project's runs and tests: the Office assemblies are not served.
using System;

namespace Extensibility
{
    /// <summary>
    /// The interface a COM add-in implements; the host calls it as it loads and unloads the add-in.
    /// </summary>
    public interface IDTExtensibility2
    {
        void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);

        void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);

        void OnAddInsUpdate(ref Array custom);

        void OnStartupComplete(ref Array custom);

        void OnBeginShutdown(ref Array custom);
    }
}
