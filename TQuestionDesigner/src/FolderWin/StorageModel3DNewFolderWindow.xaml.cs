/*
 * Creates a child folder under parentId. The constructor suggests a default name: a fixed prefix
 * plus the id of the folder getLastFolder returns, plus one. For example, a last id of 7 gives the
 * prefix followed by 8. Submit checks the name and parent, inserts through insertChild, and adds a
 * node for the returned folder under the matching parent in the caller's TreeView.
 */
using Bll;
using System.Windows;
using System.Windows.Controls;


namespace TQuestionDesigner.FolderWin
{
    public partial class StorageModel3DNewFolderWindow : Window
    {
        private readonly StorageModel3DFolderBll storageModel3DFolderBll = new StorageModel3DFolderBll();
        private readonly TreeView folderTreeColumn;
        private int parentId = 0;
        public StorageModel3DNewFolderWindow(TreeView folderTreeColumn, int parentId)
        {
            InitializeComponent();
            this.folderTreeColumn = folderTreeColumn;
            this.parentId = parentId;
            // getLastFolder must return a folder here, or reading folder.id throws and the window
            // is not built.
            Model.StorageModel3DFolder folder = storageModel3DFolderBll.getLastFolder();
            pagename.Text = "新文件夹" + (folder.id + 1);
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            Model.StorageModel3DFolder storageModel3DFolder = new Model.StorageModel3DFolder();

            storageModel3DFolder.name = pagename.Text;
            storageModel3DFolder.parentId = parentId;
            if (string.IsNullOrWhiteSpace(storageModel3DFolder.name))
            {
                MessageBox.Show("请填写页面名称");
                return;
            }
            // A parentId of 0 means no parent was supplied, so the insert is refused.
            if (storageModel3DFolder.parentId == 0)
            {
                MessageBox.Show("父页面不存在，请重试");
                return;
            }
            // The returned object replaces the local one, so the new node's Tag carries the id
            // assigned on insert.
            storageModel3DFolder = storageModel3DFolderBll.insertChild(storageModel3DFolder);
            insertToTree(folderTreeColumn, storageModel3DFolder);
            Close();
        }

        /// <summary>
        /// Finds the parent depth-first by Tag. The new node is added as its last child and
        /// scrolled into view. The break stops only the current level; other branches can still be
        /// searched.
        /// </summary>
        private void insertToTree(ItemsControl itemsControl, Model.StorageModel3DFolder folder)
        {
            foreach (TreeViewItem item in itemsControl.Items)
            {
                int id = (int)item.Tag;
                if (parentId == id)
                {
                    TreeViewItem child = new TreeViewItem();
                    child.Header = folder.name;
                    child.Tag = folder.id;
                    child.Padding = new Thickness(5);
                    item.Items.Add(child);
                    child.BringIntoView();
                    break;
                }
                else
                {
                    insertToTree(item, folder);
                }
            }
        }
    }
}
