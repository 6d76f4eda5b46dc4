// Stand-in for Prism 4 (Microsoft.Practices.Prism.Modularity.IModule), for this project's runs and tests: Prism 4 is not served.
namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>
    /// A module: the bootstrapper creates it through the container and initializes it.
    /// </summary>
    public interface IModule
    {
        void Initialize();
    }
}
