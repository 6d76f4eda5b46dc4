// Stand-in for the LanbeLio server, for this project's runs and tests: the users it reads from its users file,
// and the password check (the client sends the password encrypted as EncryptDecrypt.Encrypt does).
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace LanbeLioServer;

public sealed class User
{
    public string Name { get; init; }
    public string Password { get; init; }
    public string Email { get; init; }
    public bool IsSaml { get; init; }
    public int[] Functionality { get; init; }
    public int[] Capabilities { get; init; }
    public int[] EstimatesDts { get; init; }
    public int[] EstimatesFp { get; init; }
}

public sealed class UserStore
{
    // The key and IV of the client's EncryptDecrypt (src/Client/LanbeLio/EncryptDecrypt.cs): AES-256 (Rijndael, 128-bit blocks), CBC, PKCS7.
    private static readonly byte[] Key = new byte[32];
    private static readonly byte[] IV = new byte[16];

    private readonly Dictionary<string, User> _users;

    public UserStore(string path)
    {
        XElement root = XDocument.Load(path).Root;
        XElement client = root.Element("Client");
        ClientId = (string)client.Attribute("id");
        ClientSecret = (string)client.Attribute("secret");
        _users = root.Elements("User").Select(u => new User
        {
            Name = (string)u.Attribute("name"),
            Password = (string)u.Attribute("password"),
            Email = (string)u.Attribute("email"),
            IsSaml = (bool?)u.Attribute("saml") ?? false,
            Functionality = Numbers(u, "functionality"),
            Capabilities = Numbers(u, "capabilities"),
            EstimatesDts = Numbers(u, "estimatesDTS"),
            EstimatesFp = Numbers(u, "estimatesFP"),
        }).ToDictionary(u => u.Name, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>The client id of the SAML access-token endpoint's Basic authorization.</summary>
    public string ClientId { get; }

    public string ClientSecret { get; }

    public User Find(string name)
    {
        return name != null && _users.TryGetValue(name, out User user) ? user : null;
    }

    /// <summary>The user whose password is the one <paramref name="encryptedPassword"/> encrypts, or null.</summary>
    public User Check(string name, string encryptedPassword)
    {
        User user = Find(name);
        return user != null && Decrypt(encryptedPassword) == user.Password ? user : null;
    }

    public static string Decrypt(string cipherText)
    {
        try
        {
            using Aes aes = Aes.Create();
            aes.Key = Key;
            aes.IV = IV;
            byte[] plain = aes.DecryptCbc(Convert.FromBase64String(cipherText ?? ""), IV, PaddingMode.PKCS7);
            // read as EncryptDecrypt.Decrypt does: UTF-8 behind the byte order mark that its StreamWriter wrote
            using var reader = new StreamReader(new MemoryStream(plain), Encoding.UTF8);
            return reader.ReadToEnd();
        }
        catch (Exception e) when (e is FormatException || e is CryptographicException)
        {
            return null;
        }
    }

    private static int[] Numbers(XElement user, string attribute)
    {
        return ((string)user.Attribute(attribute) ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
    }
}
