using System.Windows;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.UnityExtensions;
using Microsoft.Practices.Prism.Regions;
using FENDALIO.Logging;
using System.Diagnostics.CodeAnalysis;
using LanbeLio.Utilities;
using FENDALIO.Utilities.Helper;
using System.Globalization;
using LanbeLio.Client.InternalServices.Interfaces;

namespace LanbeLio.Client
{
    /// <summary>
    /// A Prism Bootstrap base class which extends the UnityBootstrapper.
    /// </summary>
    /// <remarks>See http://www.codeproject.com/KB/WPF/PrismIntroductionPart1.aspx for an overview tutorial on 
    /// this design pattern.</remarks>
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible", MessageId = "LanbeLio.Client.PrismBootstrapperBase", Justification = "Code reviewed.")]
    public class PrismBootstrapperBase : UnityBootstrapper
    {
        /// <summary>
        /// Replaces the default new module catalogin Prism.  Specifies the modules
        /// that are to be loaded into the prism Unity container, depending on the
        /// application environment. Also establishes the existence of the module catalog.
        /// </summary>
        /// <remarks>
        /// The MSFT Prism Team provides a ctor for ModuleCatalog that takes a specific XML file
        /// for the catalog. Need to rebuild that for our own catalogs for modularization.
        /// </remarks>
        protected override void ConfigureModuleCatalog()
        {
            base.ConfigureModuleCatalog();

            var catalog = ModuleCatalog;

            //Add the MELMEFEN.Client as a module. This is done this way, up front, because
            //this is the master module that will host logging, etc, and the Excel ClientModule
            //is a module for Excel only, not intended for all addins (ketchup-outlook, for example).
            catalog.AddModule(typeof(ClientModule));
            // Registered by assembly-qualified type name rather than by type, so the UI assembly
            // is resolved only when Prism initializes the module. The strong name comes from
            // registry settings.
            catalog.AddModule(new ModuleInfo
            {
                ModuleType = string.Format(CultureInfo.InvariantCulture, @"LanbeLio.OfficeFormula.UI.OfficeUIModule, {0}", RegistryOfficeSettings.Default.CreateStrongAssemblyName("LanbeLio.OfficeFormula.UI")),
                ModuleName = "OfficeUIModule"
            });
        }

        protected ModuleCatalog ModuleCatalog
        {
            get
            {
                // The cast requires the catalog created by the bootstrapper to be a ModuleCatalog;
                // any other catalog type throws InvalidCastException here.
                return (ModuleCatalog) base.ModuleCatalog;
            }
        }

        /// <summary>
        /// CreateShell should be overriden to create your application shell. 
        /// </summary>
        /// <remarks>
        /// MELMEFEN is available as a standalone, an Excel addin, and
        /// an Outlook addin, and it is expressly not-necessary that those apps be WPF. So, you
        /// simply do not create a 'shell' to host your application in that case.
        /// </remarks>
        protected override DependencyObject CreateShell()
        {
            // With a null shell, Prism skips attaching the region manager and does not call
            // InitializeShell.
            return null;
        }
    }
}
