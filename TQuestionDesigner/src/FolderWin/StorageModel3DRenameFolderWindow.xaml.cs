/*
 * Renames a folder. The constructor shows the folder's current name in a text box. The button
 * reloads the folder, applies the edited name, saves it with update, and changes the header of the
 * matching node in the caller's TreeView.
 */
using Bll;
using System.Windows;
using System.Windows.Controls;

namespace TQuestionDesigner.FolderWin
{
    public partial class StorageModel3DRenameFolderWindow : Window
    {
        private readonly StorageModel3DFolderBll storageModel3DFolderBll = new StorageModel3DFolderBll();
        private readonly TreeView folderTreeColumn;
        private int folderId = 0;
        public StorageModel3DRenameFolderWindow(TreeView folderTreeColumn, int folderId)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.folderTreeColumn = folderTreeColumn;
            this.folderId = folderId;
            // get must return a folder for this id, or reading folder.name throws in the
            // constructor.
            Model.StorageModel3DFolder folder = storageModel3DFolderBll.get(folderId);
            foldername.Text = folder.name;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The update starts from the record as stored when the button is clicked, not from the
            // copy read when the window opened.
            Model.StorageModel3DFolder folder = storageModel3DFolderBll.get(folderId);
            folder.name = foldername.Text;
            // The check comes after the name is assigned but before update, so a blank name is
            // never saved.
            if (string.IsNullOrWhiteSpace(folder.name))
            {
                MessageBox.Show("请填写文件夹名称");
                return;
            }
            folder = storageModel3DFolderBll.update(folder);
            updateToTree(folderTreeColumn, folder);

            Close();

        }

        /// <summary>
        /// Searches depth-first for the TreeViewItem whose Tag matches folderId, and sets its
        /// header to the saved name.
        /// </summary>
        private void updateToTree(ItemsControl tree, Model.StorageModel3DFolder storageModel3DFolder)
        {
            foreach (TreeViewItem item in tree.Items)
            {
                int id = (int)item.Tag;
                // The match uses the folderId field, not the saved folder's id; the parameter only
                // supplies the new name.
                if (folderId == id)
                {
                    item.Header = storageModel3DFolder.name;
                    break;
                }
                else
                {
                    updateToTree(item, storageModel3DFolder);
                }
            }
        }
    }
}
