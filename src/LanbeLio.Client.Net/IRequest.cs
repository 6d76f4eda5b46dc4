using System;

namespace LanbeLio.Client.Net
{
    /// <summary>
    /// A request to the server.
    /// </summary>
    public interface IRequest
    {
        Uri Url();

        string Method();

        byte[] PostMessage();

        bool DoClientCompression();

        int Timeout();
    }
}
