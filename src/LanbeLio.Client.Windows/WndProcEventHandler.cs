namespace LanbeLio.Client.Windows
{
    using System.Windows.Forms;

    /// <summary>
    /// Message handler for message captured via Window procedure hooking.
    /// </summary>
    /// <param name="m">Message being processed.</param>
    /// <param name="handled">Whether the hander has processed this window message. 
    /// If set, the message will be discarded and further Window Procedure will be called.
    /// </param>
    public delegate void WndProcEventHandler(ref Message m, ref bool handled);
}
