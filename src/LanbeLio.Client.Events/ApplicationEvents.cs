/*
 * Declares a Prism composite presentation event type whose payload is an untyped object.
 */
using Microsoft.Practices.Prism.Events;
using LanbeLio.Client.Groups;
using FENDALIO.Settings;

namespace LanbeLio.Client.Events
{    
    public class LoginCompletedEvent : CompositePresentationEvent<object> { }
}
