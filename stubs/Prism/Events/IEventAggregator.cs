// Stand-in for Prism 4 (Microsoft.Practices.Prism.Events.IEventAggregator), for this project's runs and tests: Prism 4 is not served.
namespace Microsoft.Practices.Prism.Events
{
    /// <summary>
    /// Hands out one instance of each event type.
    /// </summary>
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
