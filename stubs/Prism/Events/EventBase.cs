// Stand-in for Prism 4 (Microsoft.Practices.Prism.Events.EventBase), for this project's runs and tests: Prism 4 is not served.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>
    /// Base of the events that <see cref="IEventAggregator"/> hands out: keeps the subscribers and calls them on publish.
    /// </summary>
    public abstract class EventBase
    {
        /// <summary>
        /// Calls go in dictionary order; Prism keeps a list and calls subscribers in subscription
        /// order.
        /// </summary>
        private readonly Dictionary<SubscriptionToken, Action<object[]>> _subscriptions = new Dictionary<SubscriptionToken, Action<object[]>>();

        protected SubscriptionToken InternalSubscribe(Action<object[]> subscription)
        {
            var token = new SubscriptionToken();
            lock (_subscriptions)
            {
                _subscriptions.Add(token, subscription);
            }
            return token;
        }

        protected void InternalPublish(params object[] arguments)
        {
            List<Action<object[]>> subscriptions;
            lock (_subscriptions)
            {
                subscriptions = new List<Action<object[]>>(_subscriptions.Values);
            }
            foreach (var subscription in subscriptions)
            {
                subscription(arguments);
            }
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                _subscriptions.Remove(token);
            }
        }
    }
}
