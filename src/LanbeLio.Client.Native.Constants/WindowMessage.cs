/*
 * Gives native window message numbers names, so a message id can be compared against them.
 */
namespace LanbeLio.Client.Native.Constants
{
    /// <summary>
    /// Windows messages (WM_*).
    /// </summary>
    public enum WindowMessage : uint
    {
        WM_CREATE = 0x0001,
        WM_DESTROY = 0x0002,
        WM_MOVE = 0x0003,
        WM_SIZE = 0x0005,
        WM_ACTIVATE = 0x0006,
        WM_PAINT = 0x000F,
        WM_CLOSE = 0x0010,
        WM_SHOWWINDOW = 0x0018,
        WM_SETCURSOR = 0x0020,
        WM_WINDOWPOSCHANGED = 0x0047,
        WM_NCPAINT = 0x0085,
        /// <summary>
        /// In the mouse button messages, each button's up message is its down value plus one.
        /// </summary>
        WM_LBUTTONDOWN = 0x0201,
        WM_LBUTTONUP = 0x0202,
        WM_RBUTTONDOWN = 0x0204,
        WM_RBUTTONUP = 0x0205,
        WM_PARENTNOTIFY = 0x0210
    }
}
