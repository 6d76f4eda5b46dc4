// Stand-in for Prism 4 (Microsoft.Practices.Prism.Regions.IRegionManager), for this project's runs and tests: Prism 4 is not served.
namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// The regions of the shell; the add-in has no shell, so nothing is asked of it.
    /// </summary>
    public interface IRegionManager
    {
    }
}
