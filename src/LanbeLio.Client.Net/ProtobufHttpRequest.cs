using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using ProtoBuf;

namespace LanbeLio.Client.Net
{
    public class ProtobufHttpRequest<TOutput> : HttpRequestCOM
    {
        public ProtobufHttpRequest()
        {
        }

        /// <summary>
        /// Sends <paramref name="requestBody"/> and deserializes the protobuf response.
        /// </summary>
        /// <param name="requestBody">Request body that is sent as is</param>
        /// <param name="linkId">Excel name to ID map</param>
        public TOutput SendProtobufRequest(string requestBody, ExcelLinkId linkId, bool doClientCompression, bool  doServerCompression)
        {
            TOutput output = default(TOutput);

            try
            {
                //Deserialize the response                    
                using (Stream responseStream = SendRequestAndReturnStream(requestBody, linkId, doClientCompression, doServerCompression))
                {

                    if (responseStream != null)
                    {
                        // A null stream leaves the result as default(TOutput).
                        output = Serializer.Deserialize<TOutput>(responseStream);
                    }
                }

                return output;
            }
            catch (Exception ex)
            {
                var stackTrace = new StackTrace();
                Logger.Default.Error(
                    ex + "\n\n" +
                        requestBody + "\n\n" +
                        linkId.ToString() + "\n\n" +
                        stackTrace.ToString() + "\n\n");

                // Any failure is logged with the request body and link id, and then
                // default(TOutput) is returned. Callers cannot tell a failure apart from an empty
                // result.
                return output;
            }
        }
    }

 

    public class ProtobufHttpRequest<TInput, TOutput> : ProtobufHttpRequest<TOutput>
    {
        public ProtobufHttpRequest()
        {
            // The check happens at construction, so a TInput without [Serializable] (inherited
            // counts) fails before any request is sent.
            if (!typeof(TInput).IsDefined(typeof(SerializableAttribute), true))
                throw new ArgumentException("TInput must have SerializableAttribute attribute.");
        }

        /// <summary>
        /// Sends request with protobuf serialized <paramref name="requestParameter"/> and deserializes the response.
        /// </summary>
        /// <param name="requestParameter">User input that is serialized</param>
        /// <param name="linkId">Excel name to ID map</param>
        /// <remarks>
        /// The serialized <paramref name="requestParameter"/> is packaged in CDATA.
        /// Note TInput itself must be decorated with SerializableAttribute.
        /// </remarks>
        public TOutput SendProtobufRequest(TInput requestParameter, ExcelLinkId linkId, bool doClientCompression, bool doServerCompression)
        {
            TOutput ret = default(TOutput);

            StringBuilder requestBody = new StringBuilder();
            try
            {
                Algorithm.Try(() =>
                {
                    // Base64 text never contains "]]>", so the payload cannot close the CDATA
                    // section early. Example: protobuf bytes 08 96 01 give "<![CDATA[CJYB]]>".
                    requestBody.Append("<![CDATA["); //Non-compressed server sends data as CDATA

                    using (MemoryStream ms = new MemoryStream())
                    {
                        Serializer.Serialize(ms, requestParameter);

                        using (StreamReader sr = new StreamReader(ms))
                        {
                            // ToArray copies the whole buffer regardless of the stream position
                            // left by Serialize.
                            string base64Request = Convert.ToBase64String(ms.ToArray());
                            requestBody.Append(base64Request);
                        }
                    }

                    requestBody.Append("]]>"); //End of CDATA

                    // This calls the string overload, which sends the body as is and deserializes
                    // the reply.
                    ret = SendProtobufRequest(requestBody.ToString(), linkId, doClientCompression, doServerCompression);
                });
                return ret;
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
                // Errors here also end in default(TOutput), so the result looks the same as a
                // failed or empty send.
                return ret;
            }
        }
    }
}
