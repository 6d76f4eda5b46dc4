using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace LanbeLio.Client.IO
{
    /// <summary>
    /// Loads assemblies from given paths and resolves their dependencies from the folders they were loaded from.
    /// </summary>
    public class AssemblyResolver
    {
        private readonly List<string> _folders = new List<string>();

        public AssemblyResolver()
        {
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        /// <summary>
        /// Loads the assembly at the path; the assemblies it depends on are then looked for in its folder.
        /// </summary>
        public Assembly LoadAssemblyFrom(string path)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            lock (_folders)
            {
                if (!_folders.Contains(folder))
                {
                    _folders.Add(folder);
                }
            }
            return Assembly.LoadFrom(path);
        }

        private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            string fileName = new AssemblyName(args.Name).Name + ".dll";
            lock (_folders)
            {
                foreach (string folder in _folders)
                {
                    string path = Path.Combine(folder, fileName);
                    if (File.Exists(path))
                    {
                        return Assembly.LoadFrom(path);
                    }
                }
            }
            return null;
        }
    }
}
