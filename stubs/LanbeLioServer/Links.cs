// Stand-in for the LanbeLio server, for this project's runs and tests: the .axd links (/Excel/{linkId}/{version}.axd)
// that the client's PostRequest posts to: an <Envelope> of header <Item name value/>s and a <Body>, plain or gzip.
// The user is the one whose encrypted password the envelope carries, else the one of the bearer access token or session cookie.
using System.IO.Compression;
using System.Text;
using System.Xml.Linq;
using ProtoBuf;

namespace LanbeLioServer;

public sealed class Links
{
    private const string GzipContentType = "application/x-gzip; charset=utf-8";

    private readonly UserStore _users;
    private readonly Sessions _sessions;
    private readonly string _menuFile;
    private readonly ILogger _log;

    public Links(UserStore users, Sessions sessions, string menuFile, ILogger log)
    {
        _users = users;
        _sessions = sessions;
        _menuFile = menuFile;
        _log = log;
    }

    public async Task Handle(HttpContext context, int linkId)
    {
        var received = new MemoryStream();
        Stream body = context.Request.ContentType?.StartsWith("application/x-gzip") == true
            ? new GZipStream(context.Request.Body, CompressionMode.Decompress)
            : context.Request.Body;
        await body.CopyToAsync(received, context.RequestAborted);
        XElement envelope = XElement.Parse(Encoding.UTF8.GetString(received.ToArray()));
        Dictionary<string, string> header = envelope.Element("Header").Elements("Item")
            .ToDictionary(i => (string)i.Attribute("name"), i => (string)i.Attribute("value"));
        bool compress = bool.TryParse(header.GetValueOrDefault("Compression"), out bool c) && c;

        User user = Authenticate(context, header);
        _log.LogInformation("link {LinkId} for {User} (compression {Compression})", linkId, user?.Name ?? "nobody", compress);
        if (user == null)
        {
            context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            return;
        }

        switch (linkId)
        {
            case 100: // linkMELMEFENIsConnected
            case 300:
                await ReplyXml(context, compress, new XElement("Response", new XElement("IsConnected", true), new XElement("Username", user.Name)));
                break;
            case 106: // linkMELMEFENLogin
            case 306: // linkMELMEFENLogin_SAML: renews the user's session
                SoapServices.SetCookie(context, Sessions.SessionCookie, _sessions.Start(user));
                await ReplyXml(context, compress, new XElement("Response", new XElement("Login", true), new XElement("Username", user.Name),
                    new XElement("IsSAMLUser", user.IsSaml)));
                break;
            case 103: // linkMELMEFENData: the data of what the body asks
            case 303:
                await ReplyXml(context, compress, new XElement("Response", new XAttribute("RequestType", linkId), new XAttribute("Username", user.Name),
                    envelope.Element("Body")?.Nodes()));
                break;
            case 218: // linkMELMEFENMenuXML
            case 318:
                await ReplyXml(context, compress, XElement.Load(_menuFile));
                break;
            case 226: // linkMELMEFENOfficeFunctionalityItemPermissions
            case 326:
                var permissions = new OfficePermissions
                {
                    FunctionalityPermissions = new[] { 0 }.Concat(user.Functionality).Distinct().ToList(), // 0: AlwaysOn
                    EstimatesCapabilitiesDTS = user.EstimatesDts.ToList(),
                    EstimatesCapabilitiesFP = user.EstimatesFp.ToList(),
                    Capabilities = user.Capabilities.ToList(),
                };
                var data = new MemoryStream();
                Serializer.Serialize(data, permissions);
                await Reply(context, compress, data.ToArray(), "application/octet-stream");
                break;
            case 345: // linkMELMEFENPluginUtilities_SAML: where and how to get SAML access tokens
                string basic = Convert.ToBase64String(Encoding.UTF8.GetBytes(_users.ClientId + ":" + _users.ClientSecret));
                await ReplyXml(context, compress, new XElement("Response",
                    new XElement("SP_SAML_Excel_AT_URL", "https://" + context.Request.Host + TokenEndpoint.Path),
                    new XElement("SP_SAML_Excel_AT_AuthorizationHeader", basic)));
                break;
            default:
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                break;
        }
    }

    private User Authenticate(HttpContext context, Dictionary<string, string> header)
    {
        string username = header.GetValueOrDefault("Username");
        string password = header.GetValueOrDefault("Password");
        if (!string.IsNullOrEmpty(password))
        {
            return _users.Check(username, password);
        }
        string authorization = context.Request.Headers.Authorization.ToString();
        User user = authorization.StartsWith("Bearer ") ? _sessions.FindAccessToken(authorization.Substring(7).Trim()) : null;
        user ??= _sessions.Find(context.Request.Cookies[Sessions.SessionCookie]);
        return user != null && (string.IsNullOrEmpty(username) || string.Equals(username, user.Name, StringComparison.OrdinalIgnoreCase)) ? user : null;
    }

    private static Task ReplyXml(HttpContext context, bool compress, XElement response)
    {
        return Reply(context, compress, Encoding.UTF8.GetBytes(response.ToString(SaveOptions.DisableFormatting)), "text/xml; charset=utf-8");
    }

    private static async Task Reply(HttpContext context, bool compress, byte[] data, string contentType)
    {
        if (compress)
        {
            var zipped = new MemoryStream();
            using (var gzip = new GZipStream(zipped, CompressionMode.Compress, true))
            {
                gzip.Write(data, 0, data.Length);
            }
            data = zipped.ToArray();
            contentType = GzipContentType;
        }
        context.Response.ContentType = contentType;
        context.Response.ContentLength = data.Length;
        await context.Response.Body.WriteAsync(data, context.RequestAborted);
    }
}
