using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SydeNex.Resources;
using FolderDialogResources = SydeNex.Resources.Resources;

namespace SydeNex;

/// <summary>
/// This provides a dialog with a folder icon to select a directory.
/// </summary>
public class DirectorySelector
{

    /// <summary>
    /// Track the currently open Form
    /// </summary>
    public static Form OpenForm;

    /// <summary>
    /// returns a string path of the selected directory or null if the dialog is canceled.
    /// </summary>
    public string GetDirectory(string currentSelectedDirectory)
    {
        // The using disposes the dialog on every path, including when the owner form throws.
        using (var folderBrowserDialog = new FolderBrowserDialog())
        {
            // set description and initial directory if there already is a selection
            if (
                !string.IsNullOrWhiteSpace(currentSelectedDirectory)
                && Directory.Exists(currentSelectedDirectory)
            )
            {
                folderBrowserDialog.SelectedPath = currentSelectedDirectory;
                folderBrowserDialog.Description = FolderDialogResources.PleaseSelectFolder;
            }

            OpenForm = null;
            try
            {
                // The owner is a top-most 1x1 form placed off-screen at -1000,-1000. It brings the
                // dialog to the front and carries the folder icon without being visible itself.
                var formDialogLocationTemp = new Form()
                {
                    TopMost = true,
                    TopLevel = true,
                    Width = 1,
                    Height = 1,
                    StartPosition = FormStartPosition.Manual,
                    Left = -1000,
                    Top = -1000,
                    WindowState = FormWindowState.Minimized,
                    Icon = new Icon(
                        FolderDialogResources.FolderDialogFormIcon,
                        new Size(48, 48)
                    )
                };

                // While this static field is set, Tray.OpenFolderDialog ignores further requests.
                OpenForm = formDialogLocationTemp;
                OpenForm.Show();
                DialogResult result = folderBrowserDialog.ShowDialog(OpenForm);
                return result == DialogResult.OK ? folderBrowserDialog.SelectedPath : null;
            }
            finally
            {
                // This runs even when the dialog throws, so the field is cleared and the next
                // request can open a dialog.
                if (OpenForm != null)
                {
                    OpenForm.Dispose();
                    OpenForm = null;
                }
            }
        }
    }
}
