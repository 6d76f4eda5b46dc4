// Stand-in for Prism 4 (Microsoft.Practices.Prism.Regions.RegionManager), for this project's runs and tests: Prism 4 is not served.
namespace Microsoft.Practices.Prism.Regions
{
    public class RegionManager : IRegionManager
    {
    }
}
