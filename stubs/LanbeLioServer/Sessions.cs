// Stand-in for the LanbeLio server, for this project's runs and tests: the login sessions (the session cookie),
// the SAML single sign-on assertions (JWTs it signs) and the access tokens that its token endpoint issues.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace LanbeLioServer;

public sealed class Sessions
{
    public const string SessionCookie = "ASP.NET_SessionId";
    public static readonly TimeSpan SessionTimeout = TimeSpan.FromMinutes(20);
    public static readonly TimeSpan SsoSessionLifetime = TimeSpan.FromHours(8);
    public const int AccessTokenSeconds = 3600;

    private sealed record Session(User User, DateTime ExpiresUtc);
    private sealed record AccessToken(User User, DateTime ExpiresUtc);

    private readonly object _lock = new object();
    private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
    private readonly Dictionary<string, AccessToken> _tokens = new Dictionary<string, AccessToken>();
    private readonly byte[] _signingKey = RandomNumberGenerator.GetBytes(32);
    private readonly UserStore _users;

    public Sessions(UserStore users)
    {
        _users = users;
    }

    /// <summary>Starts a session of the user; it ends the user's earlier sessions (one session per user).</summary>
    public string Start(User user)
    {
        string id = NewId();
        lock (_lock)
        {
            foreach (string old in _sessions.Where(s => s.Value.User == user).Select(s => s.Key).ToList())
            {
                _sessions.Remove(old);
            }
            _sessions[id] = new Session(user, DateTime.UtcNow + SessionTimeout);
        }
        return id;
    }

    /// <summary>The user of a live session, which this use keeps alive; null when there is none.</summary>
    public User Find(string id)
    {
        if (id == null)
        {
            return null;
        }
        lock (_lock)
        {
            if (!_sessions.TryGetValue(id, out Session session) || session.ExpiresUtc < DateTime.UtcNow)
            {
                _sessions.Remove(id);
                return null;
            }
            _sessions[id] = session with { ExpiresUtc = DateTime.UtcNow + SessionTimeout };
            return session.User;
        }
    }

    public bool End(string id)
    {
        lock (_lock)
        {
            return id != null && _sessions.Remove(id);
        }
    }

    /// <summary>A signed SAML single sign-on assertion (a JWT) of the user, valid until <paramref name="expiresUtc"/>.</summary>
    public string IssueAssertion(User user, DateTime expiresUtc)
    {
        string header = Base64Url(JsonSerializer.SerializeToUtf8Bytes(new { alg = "HS256", typ = "JWT" }));
        string payload = Base64Url(JsonSerializer.SerializeToUtf8Bytes(new { sub = user.Name, iat = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), exp = new DateTimeOffset(expiresUtc).ToUnixTimeSeconds() }));
        return header + "." + payload + "." + Sign(header + "." + payload);
    }

    /// <summary>The user of a well-signed assertion and when it expires; null when it is forged, broken or expired.</summary>
    public (User User, DateTime ExpiresUtc)? ReadAssertion(string assertion)
    {
        string[] parts = (assertion ?? "").Split('.');
        if (parts.Length != 3 || !CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(Sign(parts[0] + "." + parts[1])), Encoding.ASCII.GetBytes(parts[2])))
        {
            return null;
        }
        using JsonDocument payload = JsonDocument.Parse(FromBase64Url(parts[1]));
        DateTime expires = DateTimeOffset.FromUnixTimeSeconds(payload.RootElement.GetProperty("exp").GetInt64()).UtcDateTime;
        User user = _users.Find(payload.RootElement.GetProperty("sub").GetString());
        return user == null || expires < DateTime.UtcNow ? null : (user, expires);
    }

    public string IssueAccessToken(User user, int expiresIn)
    {
        string token = NewId();
        lock (_lock)
        {
            _tokens[token] = new AccessToken(user, DateTime.UtcNow.AddSeconds(expiresIn));
        }
        return token;
    }

    /// <summary>The user of a live access token, or null.</summary>
    public User FindAccessToken(string token)
    {
        lock (_lock)
        {
            return token != null && _tokens.TryGetValue(token, out AccessToken t) && t.ExpiresUtc > DateTime.UtcNow ? t.User : null;
        }
    }

    private string Sign(string data)
    {
        return Base64Url(HMACSHA256.HashData(_signingKey, Encoding.ASCII.GetBytes(data)));
    }

    private static string NewId()
    {
        return Base64Url(RandomNumberGenerator.GetBytes(24));
    }

    private static string Base64Url(byte[] bytes)
    {
        return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }

    private static byte[] FromBase64Url(string text)
    {
        string s = text.Replace('-', '+').Replace('_', '/');
        return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
    }
}
