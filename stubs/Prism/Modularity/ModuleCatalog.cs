// Stand-in for Prism 4 (Microsoft.Practices.Prism.Modularity.ModuleCatalog), for this project's runs and tests: Prism 4 is not served.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Modularity
{
    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> _modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules
        {
            get { return _modules; }
        }

        public void AddModule(ModuleInfo moduleInfo)
        {
            _modules.Add(moduleInfo);
        }

        public void AddModule(Type moduleType)
        {
            AddModule(new ModuleInfo { ModuleName = moduleType.Name, ModuleType = moduleType.AssemblyQualifiedName });
        }
    }
}
