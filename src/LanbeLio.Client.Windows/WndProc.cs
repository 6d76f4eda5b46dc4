namespace LanbeLio.Client.Windows
{
    using System.Windows.Forms;

    /// <summary>
    /// A window procedure run by a <see cref="WndProcHook"/> on each message of the hooked window.
    /// </summary>
    /// <param name="m">Message being processed; set its Result when handling it.</param>
    /// <param name="handled">Set it when the procedure has processed the message: the message
    /// is then not passed on to the window's own procedure.</param>
    public delegate void WndProc(ref Message m, ref bool handled);
}
