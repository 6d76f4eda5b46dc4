/*
 * An empty class with no members, holding no key data itself.
 */
namespace LanbeLio.Caching
{
    public class CacheKey
    {}
}
