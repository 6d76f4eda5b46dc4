// Stand-in for Prism 4 (Microsoft.Practices.Prism.Events.SubscriptionToken), for this project's runs and tests: Prism 4 is not served.
namespace Microsoft.Practices.Prism.Events
{
    /// <summary>
    /// Identifies one subscription to an event, to unsubscribe it.
    /// </summary>
    public class SubscriptionToken
    {
    }
}
