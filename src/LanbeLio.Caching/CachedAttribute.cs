using System;

namespace LanbeLio.Caching
{
    /// <summary>
    /// Attribute indicating that an api call should be dictionary-cached at execution and
    /// flushed at selected expiry
    /// </summary>
    public class CachedAttribute : Attribute
    {
        /// <param name="scope">Scope reflecting the size and behavior of results of this method </param>
        public CachedAttribute(CacheScope scope, CacheModuleId cacheModuleId, bool requiresSession)
        {
            // Values are fixed here; the private setters are not used anywhere else in this class.
            Scope = scope;
            CacheModuleId = cacheModuleId;
            RequiresSession = requiresSession;
        }

        /// <summary>
        /// RequiresSession is derived from the scope: every scope except CacheScope.PureFunction
        /// needs a session. Use the other constructor to set it explicitly.
        /// </summary>
        public CachedAttribute(CacheScope scope, CacheModuleId cacheModuleId)
            : this(scope, cacheModuleId, IsSessionRequiredForCacheScope(scope)) { 
            
        }
 
        public bool RequiresSession { get; private set; }
        public CacheScope Scope { get; private set; }
        public CacheModuleId CacheModuleId { get; private set; }

        private static bool IsSessionRequiredForCacheScope(CacheScope scope)
        {
            return scope != CacheScope.PureFunction;
        }
    }

    /// <summary>
    /// Attribute to indicate that a parameter is part of the key for this cached function.
    /// 
    /// </summary>
    /// <remarks>Only works with CachedAttribute</remarks>
    [System.AttributeUsage(AttributeTargets.Parameter)]
    public sealed class CacheKeyAttribute : Attribute { }
}
