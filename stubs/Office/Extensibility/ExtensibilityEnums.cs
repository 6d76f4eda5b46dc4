// Stand-in for Excel, the host (Extensibility.dll: ext_ConnectMode, ext_DisconnectMode), for this project's runs and tests: the Office assemblies are not served.
namespace Extensibility
{
    /// <summary>
    /// How the add-in was connected.
    /// </summary>
    public enum ext_ConnectMode
    {
        ext_cm_AfterStartup = 0,
        ext_cm_Startup = 1,
        ext_cm_External = 2,
        ext_cm_CommandLine = 3,
        ext_cm_Solution = 4,
        ext_cm_UISetup = 5
    }

    /// <summary>
    /// How the add-in was disconnected.
    /// </summary>
    public enum ext_DisconnectMode
    {
        ext_dm_HostShutdown = 0,
        ext_dm_UserClosed = 1,
        ext_dm_UISetupComplete = 2,
        ext_dm_SolutionClosed = 3
    }
}
