/*
 * Confirms and carries out the deletion of one folder. The constructor shows the folder's name in
 * the label. Submit deletes the folder through deleteCascade, then removes the matching node from
 * the caller's TreeView so the tree changes without a reload. Cancel only closes the window.
 */
using Bll;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TQuestionDesigner.FolderWin
{
    public partial class StorageModel3DDeleteFolderWindow : Window
    {
        private readonly StorageModel3DFolderBll storageModel3DFolderBll = new StorageModel3DFolderBll();
        private int folderId = 0;
        private readonly TreeView folderTreeColumn;
        public StorageModel3DDeleteFolderWindow(TreeView folderTreeColumn, int folderId)
        {
            InitializeComponent();
            this.folderTreeColumn = folderTreeColumn;
            this.folderId = folderId;

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            getFolderNameForDelete();
        }

        private void getFolderNameForDelete()
        {
            // If get returns null, the label keeps its designer content, but Submit still deletes
            // by id.
            Model.StorageModel3DFolder folder = storageModel3DFolderBll.get(folderId);
            if (folder != null)
            {
                pageName.Content = folder.name;
            }
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            storageModel3DFolderBll.deleteCascade(folderId);
            removeFromTree(folderTreeColumn, folderId);

            Close();
        }

        private void removeFromTree(ItemsControl tree, int currFolderId)
        {
            foreach (TreeViewItem item in tree.Items)
            {
                // Every TreeViewItem's Tag must hold a boxed int, or this cast throws. The walk is
                // depth-first and descends into each item that does not match.
                int id = (int)item.Tag;
                if (currFolderId == id)
                {
                    // This removes from the collection the foreach is enumerating, so the break
                    // that follows is required to leave the loop straight away.
                    tree.Items.Remove(item);
                    break;
                }
                else
                {
                    removeFromTree(item, currFolderId);
                }
            }
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
