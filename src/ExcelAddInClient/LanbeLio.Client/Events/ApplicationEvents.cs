using Microsoft.Practices.Prism.Events;
using LanbeLio.Client.Groups;

namespace LanbeLio.Client.Events
{    
    public class LoginCompletedEvent : CompositePresentationEvent<object> { }
}
