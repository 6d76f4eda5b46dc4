/*
 * Registers one UserInteractionService and one FileDialogService in the Unity container as the
 * IUserInteractionService and IFileDialogService instances, so every resolution of those
 * interfaces returns the same object; the base class receives the container and region manager.
 */
using LanbeLio.Client;
using LanbeLio.Client.InternalServices.Interfaces;
using LanbeLio.Client.IO;
using Microsoft.Practices.Prism.Regions;
using Unity;

namespace LanbeLio.OfficeFormula.UI
{
    /// <summary>
    /// The add-in's UI module: registers the UI services the add-in resolves.
    /// </summary>
    public class OfficeUIModule : ModuleBase
    {
        public OfficeUIModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            Container.RegisterInstance(typeof(IUserInteractionService), new UserInteractionService());

            Container.RegisterInstance(typeof(IFileDialogService), new FileDialogService());
        }
    }
}
