/*
 * Edits a project record. The dialog shows the project's name, its current flag and its folder
 * path, which opens in Explorer on click. Submit renames the project folder when the name changed,
 * checks that the folder holds its database, syncs tables from that folder, saves the record and
 * then rebuilds the current-project state. Project id 1 keeps its name: the name box is disabled
 * and the name checks are skipped.
 */
using Bll;
using Common;
using Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using TQuestionDesigner.util;

namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// EditProjectWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditProjectWindow : Window
    {
        MyprojectBll myprojectBll = new MyprojectBll();
        int id = 0;
        Myproject myproject = null;
        private StorageFileBll storageFileBll = new StorageFileBll();
        private CfgBll cfgBll = new CfgBll();
        TablesBll tablesBll = new TablesBll();
        public EditProjectWindow(int id)
        {
            this.id = id;
            InitializeComponent();
            loadPageData();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        private void loadPageData()
        {
            myproject = myprojectBll.get(id);
            name.Text = myproject.name;
            isCurrent.IsChecked = myproject.isCurrent;
            // For project 1 the rename branch in the submit handler is also skipped.
            if (id == 1)
            {
                name.IsReadOnly = true;
                name.IsEnabled = false;
            }
            // The path is derived from the project name, which is why a rename must move the
            // folder.
            projectPath.Text = FileUtil.getFullProjectPath(myproject.name);
            projectPath.PreviewMouseLeftButtonUp += projectPath_PreviewMouseLeftButtonUp;
        }
        private void projectPath_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TextBlock textBlock = (TextBlock)sender;
            string path = textBlock.Text;
            // Explorer runs only for an existing folder; with /select it opens the parent folder
            // with the project folder highlighted.
            if (!System.IO.Directory.Exists(path)) return;
            System.Diagnostics.Process.Start("Explorer.exe", "/select," + path);
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (id != 1)
            {
                if (string.IsNullOrWhiteSpace(name.Text))
                {
                    MessageBox.Show("请填写项目名称");
                    return;
                }
                // On a rename the folder is moved first, and the record is only updated
                // afterwards. If the target folder already exists, the folder has no database or
                // the rename fails, the dialog returns and nothing is saved.
                if (name.Text != myproject.name)//修改了名称
                {
                    // Both paths end with a backslash, the same form passed to dbIsExist further
                    // down.
                    string oldDir = FileUtil.getFullProjectPath(myproject.name) + "\\";
                    string newDir = FileUtil.getFullProjectPath(name.Text) + "\\";
                    if (FileUtil.directoryIsExits(newDir))
                    {
                        MessageBox.Show("项目名称已存在，请更换！");
                        return;
                    }
                    // A folder without its database is not renamed, so the record and the folder
                    // keep the same name.
                    if (!CurrentProjectUtil.dbIsExist(oldDir))
                    {
                        MessageBox.Show("项目文件夹下没有db/showbox.db");
                        return;
                    }
                    bool renamed = FileUtil.renameDir(oldDir, name.Text);
                    if (!renamed)
                    {
                        MessageBox.Show("重命名文件夹异常，请重试！");
                        return;
                    }
                }
                // Set only after a successful rename, so the record never names a folder that was
                // not created.
                myproject.name = name.Text;
            }
            // For project 1, name.Text still holds the loaded name, so this is its existing
            // folder.
            string projectpath = FileUtil.getFullProjectPath(name.Text);
            projectpath += "\\";
            bool dbIsExist = CurrentProjectUtil.dbIsExist(projectpath);
            // A project without its database file in the folder can be neither saved nor
            // activated. A rename above is done only when the folder holds its database.
            if (!dbIsExist)
            {
                MessageBox.Show("项目文件夹下没有db/showbox.db");
                return;
            }
            // The tables are synced first, the record is saved next, and initCurrentProject is
            // called only after the update, so it runs against the saved record.
            CurrentProjectUtil.tableSync(projectpath, tablesBll);
            myproject.isCurrent = (bool)isCurrent.IsChecked;
            myprojectBll.update(myproject);
            CurrentProjectUtil.initCurrentProject(myprojectBll, storageFileBll, cfgBll);
            this.DialogResult = true;
            this.Close();
        }
        /// <summary>
        /// Walks the items in order. A node whose Tag equals dPage.parentId gets the new child, and
        /// the walk at that level stops. Each node before it that does not match is searched
        /// recursively first. Each item must be a TreeViewItem with an int Tag.
        /// </summary>
        private void insertToTree(ItemsControl tree, Model.DPage dPage)
        {
            foreach (TreeViewItem treeViewItem in tree.Items)
            {
                int tag = (int)treeViewItem.Tag;
                if (dPage.parentId == tag)
                {
                    TreeViewItem item = new TreeViewItem();
                    item.Header = dPage.name;
                    item.Tag = dPage.id;
                    item.Padding = new Thickness(5);
                    item.Foreground = Brushes.White;
                    treeViewItem.Items.Add(item);
                    break;
                }
                else
                {
                    insertToTree(treeViewItem, dPage);
                }
            }
        }
    }
}
