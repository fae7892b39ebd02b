using Bll;
using Common;
using Model;
using System.Windows;
using System.Windows.Controls;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// Lists the project's sound files; the chosen one goes into the target label's Tag and its
    /// file name into the label.
    /// </summary>
    public partial class EditBackgroundMusicSelectorWindow : Window
    {
        private readonly StorageFileBll storageFileBll = new StorageFileBll();
        private readonly Label target;
        private readonly string noneText;                       //shown (as a file name) when none is chosen

        public EditBackgroundMusicSelectorWindow(Label target, string noneText)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.target = target;
            this.noneText = noneText;
            // All files are loaded at once; unlike the image selector, there is no paging.
            fileList.ItemsSource = storageFileBll.findAll();
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // SelectedItem is null when no row is selected, and the cast then gives null.
            StorageFile storageFile = (StorageFile)fileList.SelectedItem;
            if (storageFile == null)
            {
                MessageBox.Show("请选择文件");
                return;
            }
            target.Tag = storageFile;
            target.Content = FileUtil.getFilename(storageFile.url);
            DialogResult = true;
        }

        private void None_Button_Click(object sender, RoutedEventArgs e)
        {
            target.Tag = null;
            // noneText is passed through getFilename, so if it is a path only its last part is
            // shown.
            target.Content = FileUtil.getFilename(noneText);
            DialogResult = true;
        }
    }
}
