/*
 * Implements the file dialog service over Windows Forms dialogs. Both public methods create a
 * dialog, copy every argument onto it through one shared helper, and show it modally. They return
 * the chosen path, or null when the user does not confirm. Each dialog is disposed by its using
 * block once the result has been read.
 */
using System.Windows.Forms;

namespace LanbeLio.Client.IO
{
    public class FileDialogService : IFileDialogService
    {
        /// <param name="filter">
        /// For example: "Log Files (*.log)|*.log|All files (*.*)|*.*" would end up allowing
        /// the user to select files of those types.
        /// </param>
        public string OpenFileDialog(string title = "", string filter = "", int filterIndex = 1, string defaultExtension = "", string initialDirectory = "", bool addExtension = true, bool checkFileExists = true, bool checkPathExists = true)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // The open dialog gets an empty file name, so it starts with no file name filled
                // in.
                PopulateFileDialog(dlg, title, initialDirectory, defaultExtension, filter, filterIndex, addExtension, checkFileExists, checkPathExists, "");
                
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    return dlg.FileName;                
                }
                
                // Any result other than OK, such as Cancel, yields null rather than an empty
                // string.
                return null;
            }
        }

        public string SaveFileDialog(string title = "", string filter = "", int filterIndex = 1, string defaultExtension = "", string initialDirectory = "", bool addExtension = true, bool checkFileExists = false, bool checkPathExists = true, string fileName = "")
        {
            // Unlike opening, saving defaults checkFileExists to false, so a file that does not
            // exist yet can be chosen.
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                PopulateFileDialog(dlg, title, initialDirectory, defaultExtension, filter, filterIndex, addExtension, checkFileExists, checkPathExists, fileName);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    return dlg.FileName;
                }

                return null;
            }
        }

        /// <summary>
        /// Sets every option on the FileDialog base type, so open and save dialogs share one
        /// configuration path. FilterIndex is one-based, which matches the default of 1.
        /// </summary>
        private void PopulateFileDialog(FileDialog dlg,
                string title,
                string initialDirectory,
                string defaultExtension,
                string filter,
                int filterIndex,
                bool addExtension,
                bool checkFileExists,
                bool checkPathExists,
                string fileName)
        {
            dlg.Title = title;
            dlg.InitialDirectory = initialDirectory;
            dlg.DefaultExt = defaultExtension;
            dlg.Filter = filter;
            dlg.FilterIndex = filterIndex;
            dlg.AddExtension = addExtension;
            dlg.CheckFileExists = checkFileExists;
            dlg.CheckPathExists = checkPathExists;
            dlg.FileName = fileName;
        }
    }
}
