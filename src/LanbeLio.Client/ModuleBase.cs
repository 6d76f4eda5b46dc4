using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;

namespace LanbeLio.Client
{
    /// <summary>
    /// Provide a base class for modules which insures they all declare the required dependencies and implement the interface
    /// </summary>
    public abstract class ModuleBase : IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;

        /// <summary>
        /// Derived modules must pass these through their own constructors. They are exposed only
        /// through the protected properties and never replaced.
        /// </summary>
        public ModuleBase(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
        }

        protected IRegionManager RegionManager
        {
            get { return _regionManager; }
        }

        protected IUnityContainer Container
        {
            get { return _container; }
        }

        public abstract void Initialize();
    }
}
