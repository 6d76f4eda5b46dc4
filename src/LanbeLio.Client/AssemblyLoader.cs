using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.Prism.Modularity;
using LanbeLio.Client.IO;
using LanbeLio.Client.Native;
using LanbeLio.Client.Native.Types;
using FENDALIO.Logging;
using System.Diagnostics;

namespace LanbeLio.Client
{
    /// <summary>
    /// This class helps all MELMEFEN components follow the assembly resolution 'rules' and
    /// eases the pain of loading managed and native assemblies from different locations.
    /// </summary>
    /// <remarks>
    /// MELMEFEN uses the 'ApplicationBase' directory on the framework to find
    /// both managed and native dlls.  A major source of frustration is that the baseline
    /// follow means that you can never load a DLL from a different directory and have its
    /// dependencies found (even if you set all paths correctly). This class allws us to stick
    /// to the right rule - that any code that is loaded is found based on the ApplicationBase
    /// for that component - while allowing third party and shared components to be loaded
    /// from a dedicated location.
    /// </remarks>
    public static class AssemblyLoader
    {
        private static AssemblyResolver s_managedAssemblyResolver = new AssemblyResolver();
        /// <summary>
        /// Keyed by resolved full path, so a DLL reached through different names is loaded once.
        /// Nothing here removes entries, so handles stay referenced for the process lifetime.
        /// </summary>
        private static Dictionary<string, SafeLibraryHandle> s_nativeLibraryHandles = new Dictionary<string, SafeLibraryHandle>();

        /// <summary>
        /// Loads a native dll by name using the standard Windows rules (which are somewhat affected by
        /// the path and the state given to us by .Net for our ApplicationBase directory).
        /// </summary>
        /// <param name="dllName">The name of the unmanaged DLL to load (e.g., MELMEFENWin32.dll)</param>
        /// <returns>A handle to the dll being loaded using Kernel32.LoadLibrary.</returns>
        /// <remarks>
        /// You should track the native libraries loaded. Future versions of this will
        /// (will likely) assist with that.
        /// </remarks>
        public static SafeLibraryHandle LoadNative(string dllName)
        {
            FileInfo dllPath;

            // The name is resolved to a file first so that the cache key is the full path, not the
            // name passed in.
            dllPath = FileFinder.Find(dllName);

            // A repeat call for the same path returns the cached handle instead of calling
            // LoadLibrary again.
            if (s_nativeLibraryHandles.ContainsKey(dllPath.FullName))
            {
                return s_nativeLibraryHandles[dllPath.FullName];
            }

            var libHandle = Kernel32.LoadLibrary(dllPath.FullName);
            s_nativeLibraryHandles.Add(dllPath.FullName, libHandle);

            return libHandle;
        }

        /// <summary>
        /// Loads a managed dll into the local AppDomain using the current path for
        /// your ApplicationDomain.
        /// </summary>
        /// <param name="dllName">The path where the assembly is available.</param>
        /// <returns>A fileInfo where the path points to the location of the assembly that was loaded</returns>
        public static FileInfo LoadManaged(string dllName)
        {
            FileInfo dllPath;
            dllPath = FileFinder.Find(dllName);

            // Loads from the resolved full path through the shared resolver rather than by name.
            s_managedAssemblyResolver.LoadAssemblyFrom(dllPath.FullName);

            return dllPath;
        }

        public static void EnsureLoadMELMEFENWin32()
        {
            TraceLogger.Instance.Get(TraceCategory.Service).TraceEvent(TraceEventType.Verbose, (int)TraceEventId.ComponentInitialization_WebTrace, "LanbeLio.Client.AssemblyLoader.EnsureLoadMELMEFENWin32() - Enter");
            // Can be called repeatedly: after the first call LoadNative returns the cached handle.
            // The handle is discarded here but stays referenced by the cache.
            LoadNative("MELMEFENWin32.dll");
            TraceLogger.Instance.Get(TraceCategory.Service).TraceEvent(TraceEventType.Verbose, (int)TraceEventId.ComponentInitialization_WebTrace, "LanbeLio.Client.AssemblyLoader.EnsureLoadMELMEFENWin32() - Exit");
        }

    }
}
