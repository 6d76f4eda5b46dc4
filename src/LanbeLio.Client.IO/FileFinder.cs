using System;
using System.IO;

namespace LanbeLio.Client.IO
{
    /// <summary>
    /// Finds the add-in's files by name in the add-in's folders.
    /// </summary>
    public static class FileFinder
    {
        /// <summary>
        /// Finds a file in the directory of the add-in's assembly, else in the application base directory.
        /// </summary>
        /// <param name="fileName">The file name (or a path, relative to those folders or absolute)</param>
        /// <exception cref="FileNotFoundException">The file is in none of the folders</exception>
        public static FileInfo Find(string fileName)
        {
            string[] folders =
            {
                Path.GetDirectoryName(typeof(FileFinder).Assembly.Location),
                AppDomain.CurrentDomain.BaseDirectory
            };
            foreach (string folder in folders)
            {
                FileInfo file = new FileInfo(Path.Combine(folder, fileName));
                if (file.Exists)
                {
                    return file;
                }
            }
            throw new FileNotFoundException(string.Format("{0} is not in the add-in's folders ({1})", fileName, string.Join(", ", folders)), fileName);
        }
    }
}
