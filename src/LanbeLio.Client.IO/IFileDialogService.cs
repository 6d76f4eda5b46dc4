using System.Windows.Controls;
using LanbeLio.Client.IO;

namespace LanbeLio.Client.IO {
    /// <summary>
    /// Both methods return the selected path, or null when the dialog is not confirmed with OK.
    /// </summary>
    public interface IFileDialogService {
        /// <param name="filter">
        /// For example: "Log Files (*.log)|*.log|All files (*.*)|*.*" would end up allowing
        /// the user to select files of those types.
        /// </param>
        string OpenFileDialog(string title="", string filter="", int filterIndex=1, string defaultExtension="", string initialDirectory = "", bool addExtension = true, bool checkFileExists = true, bool checkPathExists = true);
        /// <summary>
        /// The existence check is off by default so a new file can be chosen.
        /// </summary>
        string SaveFileDialog(string title = "", string filter = "", int filterIndex=1, string defaultExtension = "", string initialDirectory = "", bool addExtension = true, bool checkFileExists = false, bool checkPathExists = true, string fileName = "");
    }

    public interface IFile {
        string FullName { get; }
    }
}
