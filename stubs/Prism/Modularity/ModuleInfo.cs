// Stand-in for Prism 4 (Microsoft.Practices.Prism.Modularity.ModuleInfo), for this project's runs and tests: Prism 4 is not served.
namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>
    /// A catalogued module: its name and its type's assembly-qualified name.
    /// </summary>
    public class ModuleInfo
    {
        public string ModuleName { get; set; }

        public string ModuleType { get; set; }

        public ModuleState State { get; set; }
    }
}
