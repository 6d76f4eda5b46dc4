// Stand-in for Prism 4 (Microsoft.Practices.Prism.Events.CompositePresentationEvent), for this project's runs and tests: Prism 4 is not served.
using System;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>
    /// An event with a payload: subscribers are called on the publisher's thread.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return InternalSubscribe(arguments => action((TPayload)arguments[0]));
        }

        public void Publish(TPayload payload)
        {
            InternalPublish(payload);
        }
    }
}
