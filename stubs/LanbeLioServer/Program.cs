// Stand-in for the LanbeLio server, for this project's runs and tests: HTTPS on localhost (default https://localhost:8443,
// or --urls) with the self-signed certificate that make-cert.sh makes (--certdir, default cert/ beside the project).
// It serves the SOAP services at /MELMEFENDotNet/{version}/{service}.asmx, the links at /Excel/{linkId}/{version}.axd
// and the SAML access-token endpoint, for the users of its users file (--users, default users.xml).
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using LanbeLioServer;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
{
    builder.WebHost.UseUrls("https://localhost:8443");
}
string certDir = builder.Configuration["certdir"] ?? Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "cert");
var certificate = X509Certificate2.CreateFromPemFile(Path.Combine(certDir, "cert.pem"), Path.Combine(certDir, "key.pem"));
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https => https.ServerCertificate = certificate));
builder.Logging.AddFilter("Microsoft", LogLevel.Warning);
builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);

var app = builder.Build();
ILogger log = app.Logger;
var users = new UserStore(app.Configuration["users"] ?? Path.Combine(AppContext.BaseDirectory, "users.xml"));
var sessions = new Sessions(users);
var soap = new SoapServices(users, sessions, log);
var links = new Links(users, sessions, app.Configuration["menu"] ?? Path.Combine(AppContext.BaseDirectory, "menu.xml"), log);
var tokens = new TokenEndpoint(users, sessions, log);

// as IIS does, a path's doubled slashes count as one (PlugService's URLs start with "//MELMEFENDotNet")
app.Use((context, next) =>
{
    context.Request.Path = new PathString(Regex.Replace(context.Request.Path.Value, "/{2,}", "/"));
    return next(context);
});
app.UseRouting();
app.MapPost("/MELMEFENDotNet/{version}/{service}.asmx", (HttpContext context, string service) => soap.Handle(context, service));
app.MapPost("/Excel/{linkId:int}/{version}.axd", (HttpContext context, int linkId) => links.Handle(context, linkId));
app.MapPost(TokenEndpoint.Path, (HttpContext context) => tokens.Handle(context));
app.Run();
