/*
 * Runs the designer's main window. On load it opens the current project through
 * CurrentProjectUtil, builds the project and certificate-title menus from the Bll layer, and
 * reloads the page surface, then asks for the designer password when the cfg turns it on. Project
 * changes rerun the whole of reloadWindow, while certificate-title changes rebuild only their own
 * menu. App.localStorage is the shared state: reloadWindow fills it and the menu builders and load
 * handler read it, so reloadWindow must run before either. Most other menu items just open a modal
 * settings window.
 */
using Bll;
using Common;
using Model;
using Model.dto;
using System.Windows;
using System.Windows.Controls;
using TQuestionDesigner.ManageWin;
using TQuestionDesigner.MenuWin;
using TQuestionDesigner.PageWin;
using TQuestionDesigner.util;

namespace TQuestionDesigner
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Created with the window and kept for its whole life; reloadWindow hands myprojectBll and
        /// cfgBll to initCurrentProject on every reload.
        /// </summary>
        private readonly MyprojectBll myprojectBll = new MyprojectBll();
        private readonly StorageFileBll storageFileBll = new StorageFileBll();
        private readonly CfgBll cfgBll = new CfgBll();
        private readonly CfgCertTitleBll cfgCertTitleBll = new CfgCertTitleBll();

        public MainWindow()
        {
            InitializeComponent();
            // Work waits for Loaded so the menus are built and the password prompt opens only once
            // the window is on screen.
            Loaded += MainWindow_Loaded;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // This must come first: it fills App.localStorage.cfg, which the next check reads.
            reloadWindow();
            // Closing the prompt without the right password closes this window too.
            if (App.localStorage.cfg.isEnabledDesignerPassword)
            {
                new EnterDesignerPasswordWindow(this).ShowDialog();
            }
        }

        /// <summary>
        /// Opens the current project again and redraws the window from it.
        /// </summary>
        public void reloadWindow()
        {
            // Runs before the menu builders because loadProjectMenu reads
            // App.localStorage.currentProject.id to tick the current project.
            CurrentProjectUtil.initCurrentProject(myprojectBll, storageFileBll, cfgBll);
            loadProjectMenu();
            loadCertTitleMenu();
            pageSurface.reload();
        }

        /// <summary>
        /// "New project", then one item per project (the current one checked) with edit and delete.
        /// </summary>
        private void loadProjectMenu()
        {
            // Clearing first stops repeated reloads from stacking duplicate items.
            projectMenu.Items.Clear();
            MenuItem newItem = new MenuItem { Header = "新建项目" };
            newItem.Click += New_Project_Click;
            projectMenu.Items.Add(newItem);
            projectMenu.Items.Add(new Separator());

            foreach (MyprojectDto dto in myprojectBll.findAllDto())
            {
                MenuItem item = new MenuItem { Header = dto.name, IsChecked = dto.id == App.localStorage.currentProject.id };
                // Tag boxes the project id, which the click handlers unbox with an (int) cast, so
                // it must stay an int.
                MenuItem editItem = new MenuItem { Header = "编辑", Tag = dto.id };
                editItem.Click += Edit_Project_Click;
                MenuItem deleteItem = new MenuItem { Header = "删除", Tag = dto.id };
                deleteItem.Click += Delete_Project_Click;
                item.Items.Add(editItem);
                item.Items.Add(deleteItem);
                projectMenu.Items.Add(item);
            }
        }

        /// <summary>
        /// "New certificate title", then the certificate titles, each with delete.
        /// </summary>
        private void loadCertTitleMenu()
        {
            certTitleMenu.Items.Clear();
            MenuItem newItem = new MenuItem { Header = "新建证书称号" };
            newItem.Click += New_CertTitle_Click;
            certTitleMenu.Items.Add(newItem);
            certTitleMenu.Items.Add(new Separator());
            foreach (CfgCertTitle cfgCertTitle in cfgCertTitleBll.findAll())
            {
                // For example, title Gold with scores 90 and 100 shows as "Gold (90-100)".
                MenuItem item = new MenuItem { Header = cfgCertTitle.title + " (" + cfgCertTitle.startScore + "-" + cfgCertTitle.endScore + ")" };
                MenuItem deleteItem = new MenuItem { Header = "删除", Tag = cfgCertTitle.id };
                deleteItem.Click += Delete_CertTitle_Click;
                item.Items.Add(deleteItem);
                certTitleMenu.Items.Add(item);
            }
        }

        private void New_CertTitle_Click(object sender, RoutedEventArgs e)
        {
            string title = Microsoft.VisualBasic.Interaction.InputBox("称号", "新建证书称号", "");
            // A cancelled or blank title ends here before either score is asked for.
            if (string.IsNullOrWhiteSpace(title)) return;
            string startScore = Microsoft.VisualBasic.Interaction.InputBox("起始分数", "新建证书称号", "");
            string endScore = Microsoft.VisualBasic.Interaction.InputBox("终止分数", "新建证书称号", "");
            // If DataUtil.isInt rejects either score, a message is shown and nothing is saved.
            if (!DataUtil.isInt(startScore) || !DataUtil.isInt(endScore))
            {
                MessageBox.Show("分数必须是整数；");
                return;
            }
            cfgCertTitleBll.insert(new CfgCertTitle { title = title, startScore = DataUtil.ToInt(startScore), endScore = DataUtil.ToInt(endScore) });
            loadCertTitleMenu();
        }

        private void Delete_CertTitle_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is modal, so the menu is rebuilt only after it closes, whatever was done
            // in it.
            new DeleteCfgCertTitleWindow((int)((MenuItem)sender).Tag).ShowDialog();
            loadCertTitleMenu();
        }

        private void New_Project_Click(object sender, RoutedEventArgs e)
        {
            // InputBox gives "" on cancel as well.
            string name = Microsoft.VisualBasic.Interaction.InputBox("项目名称", "新建项目", "");
            if (string.IsNullOrWhiteSpace(name)) return;
            // A kept folder of a deleted project counts as taken: the new project would overwrite its database.
            if (myprojectBll.getByName(name) != null || FileUtil.directoryIsExits(FileUtil.getFullProjectPath(name) + "\\"))
            {
                MessageBox.Show("项目名称已存在，请更换！");
                return;
            }
            myprojectBll.insertProject(new Myproject { name = name });
            // A full reload puts the new project into the project menu.
            reloadWindow();
        }

        private void Edit_Project_Click(object sender, RoutedEventArgs e)
        {
            new EditProjectWindow((int)((MenuItem)sender).Tag).ShowDialog();
            // The whole window is rebuilt after the dialog closes, since the current project may
            // have been the one edited.
            reloadWindow();
        }

        private void Delete_Project_Click(object sender, RoutedEventArgs e)
        {
            new DeleteProjectWindow((int)((MenuItem)sender).Tag).ShowDialog();
            reloadWindow();
        }

        private void DesignerPassword_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            new DesignerPasswordWindow().ShowDialog();
        }

        private void HowExit_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            new HowExitWindow().ShowDialog();
        }

        private void LeaveUsedImage_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            new LeaveUsedImage().ShowDialog();
        }

        private void Exam_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            new ExamWindow(this).ShowDialog();
        }

        private void StorageManager_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            new ManageWin.StorageManagerWindow("imageItem").ShowDialog();
        }

        /// <summary>
        /// Lists the current project's screens under "多屏设置"; not again when that submenu itself opens.
        /// </summary>
        private void Tool_MenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // SubmenuOpened bubbles up from nested submenus as well; only when this menu itself is
            // the source do OriginalSource and sender match.
            if (e.OriginalSource != sender) return;
            moreScreenMenu.Items.Clear();
            // A fresh ScreenCfgBll read on every open keeps the list current with screens added
            // since the last open.
            foreach (ScreenCfg screenCfg in new ScreenCfgBll().findAll())
            {
                // Tag holds the screen id that MoreScreen_MenuItem_Click casts back to int for
                // EditMoreScreenWindow.
                MenuItem item = new MenuItem { Header = screenCfg.diyName, Tag = screenCfg.id };
                item.Click += MoreScreen_MenuItem_Click;
                moreScreenMenu.Items.Add(item);
            }
        }

        private void MoreScreen_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            new EditMoreScreenWindow((int)((MenuItem)sender).Tag).ShowDialog();
        }

        private void CfgSerialPort_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            new CfgSerialPortListWindow().ShowDialog();
        }

        private void CfgMessageTranslate_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            new CfgMessageTranslateWindow().ShowDialog();
        }

        private void CfgBigScreen_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            new CfgBigScreenWindow().ShowDialog();
        }

        private void ButtonAudio_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            new EditButtonAudioWindow(this).ShowDialog();
        }

        private void CfgPrinter_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            new TSignDesigner.MenuWin.CfgPrinterWindow(this).ShowDialog();
        }

        private void OperationDocument_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            new OperationDocumentWindow().ShowDialog();
        }
    }
}
