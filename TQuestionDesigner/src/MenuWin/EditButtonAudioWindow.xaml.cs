/*
 * Edits two sound settings in configuration record 1, button audio and fly-screen audio, each with
 * an enabled flag and a storage-file id. initPageData sets each selector's label to the file name
 * of the stored sound, or of the built-in default, and keeps the StorageFile object in the
 * selector's Tag. Clicking a selector opens a picker window that is handed that selector, and
 * clicking a path label opens the folder of the sound in use. Submit turns each Tag back into an
 * id, saves the record, rebuilds the current-project cache and reloads the main window.
 */
using System; 
using System.Windows;
using System.Windows.Input;
using Bll;
using Common;
using Common.Data;
using Microsoft.Win32;
using Model;
using TQuestionDesigner.ManageWin;

namespace TQuestionDesigner.MenuWin
{
    public partial class EditButtonAudioWindow
    {
        /// <summary>
        /// Kept so that Submit_Button_Click can reload the main window after saving.
        /// </summary>
        private readonly MainWindow mainWindow;
        private readonly CfgBll cfgBll = new CfgBll();
        private readonly StorageFileBll storageFileBll = new StorageFileBll();
        private readonly StorageImageBll storageImageBll = new StorageImageBll();
        private readonly MyprojectBll myprojectBll = new MyprojectBll();

        public EditButtonAudioWindow(MainWindow mainWindow)
        {
            this.InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.mainWindow = mainWindow;

            initPageData();
        }

        private void initPageData()
        {
            Cfg cfg = cfgBll.get(1);
            this.isButtonAudioEnabled.IsChecked = cfg.isButtonAudioEnabled;
            // Only an id above zero is looked up. For example, buttonAudioStorageFileId 0 shows
            // the file name of Params.ButtonAudioNotExists and leaves Tag null.
            if (cfg.buttonAudioStorageFileId > 0)
            {
                StorageFile storageFile = storageFileBll.get(cfg.buttonAudioStorageFileId);
                String fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                // storageFile?.url keeps a missing storage record from throwing here, but Tag is
                // then null. The default under the application directory is passed as the fallback
                // path.
                String sound = FileUtil.notExistsShowDefault(fullProjectPath + storageFile?.url, AppDomain.CurrentDomain.BaseDirectory + Params.ButtonAudioNotExists);

                this.Open_ButtonAudio_Selector.Content = FileUtil.getFilename(sound);
                // Tag carries the chosen record to Submit_Button_Click, which saves its id.
                this.Open_ButtonAudio_Selector.Tag = storageFile;
            }
            else
            {
                this.Open_ButtonAudio_Selector.Content = FileUtil.getFilename(Params.ButtonAudioNotExists);
                this.Open_ButtonAudio_Selector.Tag = null;
            }

            this.Open_ButtonAudio_Selector.PreviewMouseLeftButtonUp += this.Open_ButtonAudio_Selector_Click;
            this.buttonAudioUrl.PreviewMouseLeftButtonUp += this.buttonAudioUrl_PreviewMouseLeftButtonUp;

            // The fly-screen block repeats the same steps with its own id, default sound and
            // controls.
            this.isFlyScreenAudioEnabled.IsChecked = cfg.isFlyScreenAudioEnabled;
            if (cfg.flyScreenAudioStorageFileId > 0)
            {
                StorageFile storageFile = storageFileBll.get(cfg.flyScreenAudioStorageFileId);
                String fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                String sound = FileUtil.notExistsShowDefault(fullProjectPath + storageFile?.url, AppDomain.CurrentDomain.BaseDirectory + Params.FlyScreenAudioNotExists);

                this.Open_FlyScreenAudio_Selector.Content = FileUtil.getFilename(sound);
                this.Open_FlyScreenAudio_Selector.Tag = storageFile;
            }
            else
            {
                this.Open_FlyScreenAudio_Selector.Content = FileUtil.getFilename(Params.FlyScreenAudioNotExists);
                this.Open_FlyScreenAudio_Selector.Tag = null;
            }

            this.Open_FlyScreenAudio_Selector.PreviewMouseLeftButtonUp += this.Open_FlyScreenAudio_Selector_Click;
            this.flyScreenAudioUrl.PreviewMouseLeftButtonUp += this.flyScreenAudioUrl_PreviewMouseLeftButtonUp;
        }

        private void buttonAudioUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            object storageTag = this.Open_ButtonAudio_Selector.Tag;
            // The path starts as the default sound, and a non-null Tag swaps in the project file,
            // so the folder opened is the one holding the currently selected sound.
            String path = AppDomain.CurrentDomain.BaseDirectory + Params.ButtonAudioNotExists;
            if (storageTag != null)
            {
                String fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                StorageFile storageFile = (StorageFile)storageTag;
                path = fullProjectPath + storageFile.url;
            }

            var directory = FileUtil.getDirectory(path);
            FileUtil.openFile(directory);
        }


        /// <summary>
        /// Same steps as the button-audio handler, using the fly-screen selector and its default.
        /// </summary>
        private void flyScreenAudioUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            object storageTag = this.Open_FlyScreenAudio_Selector.Tag;
            String path = AppDomain.CurrentDomain.BaseDirectory + Params.FlyScreenAudioNotExists;
            if (storageTag != null)
            {
                String fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                StorageFile storageFile = (StorageFile)storageTag;
                path = fullProjectPath + storageFile.url;
            }

            var directory = FileUtil.getDirectory(path);
            FileUtil.openFile(directory);
        }
        private void Open_ButtonAudio_Selector_Click(object sender, RoutedEventArgs e)
        {
            // The selector and its default path are handed to the picker. Nothing is read after
            // the dialog closes; submit reads only the selector's Tag.
            EditBackgroundMusicSelectorWindow win = new EditBackgroundMusicSelectorWindow(this.Open_ButtonAudio_Selector, Params.ButtonAudioNotExists);
            win.ShowDialog();
        }

        private void Open_FlyScreenAudio_Selector_Click(object sender, RoutedEventArgs e)
        {
            EditBackgroundMusicSelectorWindow win = new EditBackgroundMusicSelectorWindow(this.Open_FlyScreenAudio_Selector, Params.FlyScreenAudioNotExists);
            win.ShowDialog();
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            object buttonAudioTag = this.Open_ButtonAudio_Selector.Tag;
            int buttonAudioFileId = 0;
            // A null Tag is saved as id 0, which initPageData shows as the default sound.
            if (buttonAudioTag != null)
            {
                StorageFile storageFile = (StorageFile)buttonAudioTag;
                buttonAudioFileId = storageFile.id;
            }

            object flyScreenAudioTag = this.Open_FlyScreenAudio_Selector.Tag;
            int flyScreenAudioFileId = 0;
            if (flyScreenAudioTag != null)
            {
                StorageFile storageFile = (StorageFile)flyScreenAudioTag;
                flyScreenAudioFileId = storageFile.id;
            }

            // The record is read again, and only the four sound fields are changed before the
            // update.
            Cfg cfg = cfgBll.get(1);

            cfg.isButtonAudioEnabled = this.isButtonAudioEnabled.IsChecked.Value;
            cfg.buttonAudioStorageFileId = buttonAudioFileId;

            cfg.isFlyScreenAudioEnabled = this.isFlyScreenAudioEnabled.IsChecked.Value;
            cfg.flyScreenAudioStorageFileId = flyScreenAudioFileId;
            cfgBll.update(cfg);

            // The cache is rebuilt from the saved record first, and then the main window is
            // reloaded.
            TQuestionDesigner.util.CurrentProjectUtil.initCurrentProject(myprojectBll, storageFileBll, cfgBll);

            this.mainWindow.reloadWindow(); //刷新mainwindow

            this.Close();
        }
    }
}
