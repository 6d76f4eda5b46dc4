// Stand-in for Prism 4 (Microsoft.Practices.Prism.Modularity.ModuleState), for this project's runs and tests: Prism 4 is not served.
namespace Microsoft.Practices.Prism.Modularity
{
    public enum ModuleState
    {
        NotStarted,
        Initialized
    }
}
