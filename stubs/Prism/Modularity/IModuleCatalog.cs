// Stand-in for Prism 4 (Microsoft.Practices.Prism.Modularity.IModuleCatalog), for this project's runs and tests: Prism 4 is not served.
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>
    /// The modules the bootstrapper loads, in the order they were added.
    /// </summary>
    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        void AddModule(ModuleInfo moduleInfo);
    }
}
