/*
 * Confirms and performs the deletion of one project record, looked up by id when the window opens.
 * The window first shows the project's folder path. On submit it deletes the record and rebuilds
 * the current-project cache from the business layers. It removes the project folder from disk only
 * when the checkbox is ticked, then closes with a true dialog result.
 */
using Common;
using Model;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using Bll;
using TQuestionDesigner.util;

namespace TQuestionDesigner.MenuWin
{
    public partial class DeleteProjectWindow
    {
        private readonly MyprojectBll myprojectBll = new MyprojectBll();
        private Myproject myproject = null;
        private StorageFileBll storageFileBll = new StorageFileBll();
        private CfgBll cfgBll = new CfgBll();

        public DeleteProjectWindow(int id)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData(id);

            Submit_Button.Click += Submit_Button_Click;
        }

        private void loadPageData(int id)
        {
            myproject = myprojectBll.get(id);
            // For a missing project the message is shown and myproject stays null, which makes the
            // submit handler return without doing anything.
            if (myproject == null)
            {
                MessageBox.Show("此项目不存在");
                return;
            }
            this.projectLocation.Text = FileUtil.getFullProjectPath(this.myproject.name) + "\\";
        }


        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (this.myproject == null) return;
            if (this.myproject.id == 1) return; //系统项目不允许删除

            myprojectBll.delete(this.myproject.id);
            //加载缓存
            CurrentProjectUtil.initCurrentProject(myprojectBll, storageFileBll, cfgBll);

            bool isDelete = this.isDeleteProjectFile.IsChecked.Value;
            if (isDelete)
            {
                // The folder path is rebuilt from the name held in memory, which is still
                // available after the record has been deleted.
                String folder = FileUtil.getFullProjectPath(this.myproject.name) + "\\";
                FileUtil.deleteFolder(folder);
            }

            this.DialogResult = true;
            this.Close();
        }
    }
}
