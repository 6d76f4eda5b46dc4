// Stand-in for WPF (System.Windows.ShutdownMode in PresentationFramework), for this project's runs and tests under Mono, which has no WPF:
// Prerequisites has a static field of this type, so without it the class does not load.
namespace System.Windows
{
    public enum ShutdownMode
    {
        OnLastWindowClose = 0,
        OnMainWindowClose = 1,
        OnExplicitShutdown = 2
    }
}
