// Stand-in for the LanbeLio server, for this project's runs and tests: the SAML access-token endpoint that
// SAMLAccessTokenUpdateManager posts to (form grant_type=jwt-bearer, scope, assertion; Basic client authorization).
using System.Text;
using System.Text.Json;

namespace LanbeLioServer;

public sealed class TokenEndpoint
{
    public const string Path = "/MELMEFENDotNet/oauth/token";
    private const string JwtBearer = "urn:ietf:params:oauth:grant-type:jwt-bearer";

    private readonly UserStore _users;
    private readonly Sessions _sessions;
    private readonly ILogger _log;

    public TokenEndpoint(UserStore users, Sessions sessions, ILogger log)
    {
        _users = users;
        _sessions = sessions;
        _log = log;
    }

    public async Task Handle(HttpContext context)
    {
        string expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(_users.ClientId + ":" + _users.ClientSecret));
        if (context.Request.Headers.Authorization.ToString() != expected)
        {
            await Error(context, StatusCodes.Status401Unauthorized, "invalid_client");
            return;
        }
        IFormCollection form = await context.Request.ReadFormAsync(context.RequestAborted);
        if (form["grant_type"] != JwtBearer)
        {
            await Error(context, StatusCodes.Status400BadRequest, "unsupported_grant_type");
            return;
        }
        var assertion = _sessions.ReadAssertion(form["assertion"]);
        if (assertion == null)
        {
            await Error(context, StatusCodes.Status400BadRequest, "invalid_grant");
            return;
        }
        // the token lives an hour, and no longer than the single sign-on session that the assertion stands for
        int expiresIn = (int)Math.Min(Sessions.AccessTokenSeconds, (assertion.Value.ExpiresUtc - DateTime.UtcNow).TotalSeconds);
        string token = _sessions.IssueAccessToken(assertion.Value.User, expiresIn);
        _log.LogInformation("access token for {User}, scope {Scope}, {ExpiresIn} s", assertion.Value.User.Name, (string)form["scope"], expiresIn);
        context.Response.ContentType = "application/json";
        await context.Response.WriteAsync(JsonSerializer.Serialize(new { token_type = "Bearer", access_token = token, expires_in = expiresIn }));
    }

    private static Task Error(HttpContext context, int status, string error)
    {
        context.Response.StatusCode = status;
        context.Response.ContentType = "application/json";
        return context.Response.WriteAsync(JsonSerializer.Serialize(new { error }));
    }
}
