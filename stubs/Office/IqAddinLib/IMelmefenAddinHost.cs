// Stand-in for Excel, the host (IqAddinLib: IMelmefenAddinHost), for this project's runs and tests: the host's type library is not served.
namespace IqAddinLib
{
    /// <summary>
    /// The add-in host that hands itself to the add-in (AddinEvents.InitializeSelf).
    /// </summary>
    public interface IMelmefenAddinHost
    {
    }
}
