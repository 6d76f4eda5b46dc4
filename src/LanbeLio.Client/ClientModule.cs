/*
 * Registers shared services in the Unity container when Prism initializes the module: the default
 * logger, a new event aggregator, and an AuthenticationService. Each is registered as a single
 * instance, so every resolution returns the same object.
 */
using Unity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using FENDALIO.Logging;
using System.Windows;
using LanbeLio.Utilities;
using IqAddinLib;
using LanbeLio.Client.InternalServices.Interfaces;
using Microsoft.Practices.Prism.Modularity;

namespace LanbeLio.Client
{
    public class ClientModule : ModuleBase
    {
        public ClientModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            Container.RegisterInstance(typeof(ILogger), Logger.Default);

            Container.RegisterInstance(typeof(IEventAggregator), new EventAggregator());

            // Constructing AuthenticationService here subscribes it to
            // LoginManagerFactory.Initialized.
            Container.RegisterInstance(typeof(IAuthenticationService), new AuthenticationService());
        }
    }
}
