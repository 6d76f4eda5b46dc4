// Stand-in for Prism 4 (Microsoft.Practices.Prism.UnityExtensions.UnityBootstrapper), for this project's runs and tests: Prism 4 is not served.
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using CommonServiceLocator;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;

namespace Microsoft.Practices.Prism.UnityExtensions
{
    /// <summary>
    /// Starts an application: the module catalog, the Unity container and the service locator, the shell, then each catalogued module.
    /// </summary>
    public abstract class UnityBootstrapper
    {
        protected IModuleCatalog ModuleCatalog { get; set; }

        protected IUnityContainer Container { get; private set; }

        protected DependencyObject Shell { get; private set; }

        public void Run()
        {
            ModuleCatalog = CreateModuleCatalog();
            ConfigureModuleCatalog();

            Container = new UnityContainer();
            Container.RegisterInstance<IModuleCatalog>(ModuleCatalog);
            Container.RegisterInstance<IRegionManager>(new RegionManager());

            var serviceLocator = new UnityServiceLocatorAdapter(Container);
            Container.RegisterInstance<IServiceLocator>(serviceLocator);
            ServiceLocator.SetLocatorProvider(() => serviceLocator);

            Shell = CreateShell();

            foreach (ModuleInfo moduleInfo in ModuleCatalog.Modules)
            {
                var module = (IModule)Container.Resolve(GetModuleType(moduleInfo));
                module.Initialize();
                moduleInfo.State = ModuleState.Initialized;
            }
        }

        protected virtual IModuleCatalog CreateModuleCatalog()
        {
            return new ModuleCatalog();
        }

        protected virtual void ConfigureModuleCatalog()
        {
        }

        protected abstract DependencyObject CreateShell();

        /// <summary>
        /// The module's type; an assembly that can't be loaded by name is loaded from the bootstrapper's folder.
        /// </summary>
        private Type GetModuleType(ModuleInfo moduleInfo)
        {
            string folder = Path.GetDirectoryName(GetType().Assembly.Location);
            return Type.GetType(moduleInfo.ModuleType, assemblyName =>
            {
                try
                {
                    return Assembly.Load(assemblyName);
                }
                catch (IOException)
                {
                    return Assembly.LoadFrom(Path.Combine(folder, assemblyName.Name + ".dll"));
                }
            }, null, true);
        }
    }
}
