/*
 * Declares a parameterless callback type for notifications that carry no data.
 */
namespace LanbeLio.Client.SharedMemory
{
    public delegate void IpcPubSubEventHandler();
}
