using Microsoft.Practices.Prism.Events;

namespace LanbeLio.Client.Settings.Events
{
    /// <summary>
    /// Raised after <see cref="CoreSettings"/> instance was loaded.
    /// </summary>
    /// <para>The payload is <see cref="CoreSettings"/> instance.</para>
    public class SettingsLoadedEvent : CompositePresentationEvent<object>
    {
    }

    /// <summary>
    /// Raised after changes in <see cref="CoreSettings"/>  instance were writen into settings file.
    /// </summary>
    /// <para>The payload is <see cref="CoreSettings"/> instance.</para>
    public class SettingsSavedEvent : CompositePresentationEvent<object>
    {
    }

    /// <summary>
    /// Like the events above, subscribers receive an untyped object payload and must cast it
    /// themselves.
    /// </summary>
    public class RequestFirstLoginSettingsEvent : CompositePresentationEvent<object>
    {
    }
}
