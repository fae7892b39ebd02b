/*
 * A dialog that adds a multiple-choice question to the exam whose id the constructor receives. The
 * question holds a title, options A to H, an answer, an analysis, and an optional image, audio
 * file and video. Each chosen attachment lives in its button's Tag, set by a selector window and
 * cleared by a remove button. The constructor sets up the image and video buttons with a
 * placeholder icon and wires label clicks that open each attachment's folder. Submit checks the
 * title, options A and B and the answer, turns each attachment into an id (0 if none), inserts the
 * question and closes with DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TQuestionDesigner.MenuWin {
    public partial class InsertQuestionCheckboxWindow : Window  {
        /// <summary>
        /// Copied into every question this window inserts.
        /// </summary>
        int examId = 0;
        readonly Bll.QuestionCheckboxBll questionCheckboxBll = new Bll.QuestionCheckboxBll();
        public InsertQuestionCheckboxWindow(int examId) {
            this.examId = examId;
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Runs after InitializeComponent because it sets up named controls; it reads
            // App.localStorage.currentProject.name, so a current project must be set.
            loadStorageImageId();
            storageImageIdLabel.PreviewMouseLeftButtonUp += storageImageIdLabel_PreviewMouseLeftButtonUp;
            loadStorageVideoId();
            storageVideoIdLabel.PreviewMouseLeftButtonUp += storageVideoIdLabel_PreviewMouseLeftButtonUp;
            Open_storageFileId_Selector.PreviewMouseLeftButtonUp += Open_storageFileId_Selector_Click;
            storageFileIdUrl.PreviewMouseLeftButtonUp += storageFileIdUrl_PreviewMouseLeftButtonUp;
        }
        private void Open_storageFileId_Selector_Click(object sender, RoutedEventArgs e) {
            ManageWin.EditBackgroundMusicSelectorWindow win = new ManageWin.EditBackgroundMusicSelectorWindow(Open_storageFileId_Selector,"请选择");
            win.ShowDialog(); //对话框
        }
        /// <summary>
        /// With no file chosen, this opens the folder of the default background music path under
        /// the app base directory.
        /// </summary>
        private void storageFileIdUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            var storageTag = Open_storageFileId_Selector.Tag;
            string url = AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.BackgroundMusicNotExists;
            if (storageTag != null) {
                string prefix = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                Model.StorageFile storageFile = (Model.StorageFile)storageTag;
                url = prefix + storageFile.url;
            }
            string directory = Common.FileUtil.getDirectory(url);
            Common.FileUtil.openFile(directory);
        }
        /// <summary>
        /// Only the title and options A and B are required; options C to H and the analysis are
        /// stored as entered, even when empty.
        /// </summary>
        void Submit_Button_Click(object sender, RoutedEventArgs e) {
            if (string.IsNullOrWhiteSpace(title.Text)) {
                MessageBox.Show("请填写标题；");
                return;
            }
            if (string.IsNullOrWhiteSpace(itemA.Text)) {
                MessageBox.Show("请填写选项A；");
                return;
            }
            if (string.IsNullOrWhiteSpace(itemB.Text)) {
                MessageBox.Show("请填写选项B；");
                return;
            }
            // Validation sees the trimmed, upper-cased text, and that text is what is stored.
            string answerText = answer.Text?.Trim().ToUpper();
            // A blank or null return means the answer is valid; any other text is shown as the
            // error.
            string answerErrorMsg = Common.util.AnswerValidUtil.checkbox(answerText);
            if (!string.IsNullOrWhiteSpace(answerErrorMsg)) {
                MessageBox.Show(answerErrorMsg);
                return;
            }
            // Each attachment id stays 0 when its Tag is null, meaning no attachment.
            int storageImage_id = 0;
            var imageTag = storageImageId.Tag;
            if (imageTag != null) {
                Model.StorageImage storageImage = (Model.StorageImage)imageTag;
                storageImage_id = storageImage.id;
            }
            int storageFile_id = 0;
            // The audio Tag is set by the shared background-music selector and must hold a
            // Model.StorageFile for this cast.
            var fileTag = Open_storageFileId_Selector.Tag;
            if (fileTag != null) {
                Model.StorageFile storageFile = (Model.StorageFile)fileTag;
                storageFile_id = storageFile.id;
            }
            int storageVideo_id = 0;
            var videoTag = storageVideoId.Tag;
            if (videoTag != null) {
                Model.StorageVideo storageVideo = (Model.StorageVideo)videoTag;
                storageVideo_id = storageVideo.id;
            }
            // The stored answer is the trimmed, upper-cased text, so " ab" is saved as "AB".
            Model.QuestionCheckbox insertVo = new Model.QuestionCheckbox();
            insertVo.examId = examId;
            insertVo.title = title.Text;
            insertVo.itemA = itemA.Text;
            insertVo.itemB = itemB.Text;
            insertVo.itemC = itemC.Text;
            insertVo.itemD = itemD.Text;
            insertVo.answer = answerText;
            insertVo.analysis = analysis.Text;
            insertVo.storageImageId = storageImage_id;
            insertVo.itemE = itemE.Text;
            insertVo.itemF = itemF.Text;
            insertVo.itemG = itemG.Text;
            insertVo.itemH = itemH.Text;
            insertVo.storageFileId = storageFile_id;
            insertVo.storageVideoId = storageVideo_id;
            questionCheckboxBll.insert(insertVo);
            this.DialogResult = true;
            this.Close();
        }



        /// <summary>
        /// Starts with no image (Tag null), shows the add-image icon, and wires the image button
        /// and its remove button.
        /// </summary>
        void loadStorageImageId() {
            string projectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            string bgImageUrl = AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage;
            this.storageImageId.Tag = null;
            // The picture button scales its icon with Uniform, while the remove button fills with
            // UniformToFill.
            this.storageImageId.Background = new ImageBrush { ImageSource = Common.FileUtil.readImage(bgImageUrl), Stretch = System.Windows.Media.Stretch.Uniform };
            this.storageImageId.Click += storageImageId_Click;
            this.removeBtn.Background = new ImageBrush { ImageSource = Common.FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/Resources/ico-image-remove.png"), Stretch = System.Windows.Media.Stretch.UniformToFill };
            this.removeBtn.Click += removeBtn_Click;
        }
        private void storageImageId_Click(object sender, RoutedEventArgs e) {
            // The selector receives the button itself, and Submit casts its Tag to
            // Model.StorageImage.
            ManageWin.EditBackgroundImageSelectorWindow edit = new ManageWin.EditBackgroundImageSelectorWindow(storageImageId);
            edit.ShowDialog();
        }
        /// <summary>
        /// Clears both Tag and icon so Submit saves image id 0 and the button looks empty again.
        /// </summary>
        private void removeBtn_Click(object sender, RoutedEventArgs e) {
            this.storageImageId.Tag = null;
            this.storageImageId.Background = new ImageBrush { ImageSource = Common.FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage), Stretch = System.Windows.Media.Stretch.Uniform };
        }

        /// <summary>
        /// Opens the chosen image's folder only if the file still exists under the project folder;
        /// otherwise it opens the folder of a default image path in the app base directory.
        /// </summary>
        private void storageImageIdLabel_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            string prefix = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            Model.StorageImage storageImage = null;
            var storageTag = this.storageImageId.Tag;
            String url = AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.CAudioImageMouseDownNotExists;
            if (storageTag != null) {
                storageImage = (Model.StorageImage)storageTag;
                if (Common.FileUtil.imageIsExists(prefix + storageImage.url)) {
                    url = prefix + storageImage.url;
                }
            }
            string directory = Common.FileUtil.getDirectory(url);
            Common.FileUtil.openFile(directory);
        }

        /// <summary>
        /// Opens the chosen video's folder; with no video chosen, or its file gone, nothing opens.
        /// </summary>
        private void storageVideoIdLabel_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            // An as-cast gives null for a missing Tag or one of another type, and either case
            // returns without opening anything.
            var storageVideo = this.storageVideoId.Tag as Model.StorageVideo;
            if (storageVideo == null) return;
            string url = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name) + storageVideo.url;
            if (Common.FileUtil.imageIsExists(url)) {
                Common.FileUtil.openFile(Common.FileUtil.getDirectory(url));
            }
        }






        /// <summary>
        /// Video setup mirrors the image setup: the Tag starts null, the add-image icon is shown,
        /// and the video and remove buttons are wired.
        /// </summary>
        void loadStorageVideoId() {
            Model.StorageImage nullStorageImage = null;
            Model.StorageVideo nullStorageVideo = null;
            string projectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            // nullStorageImage is always null, so the first path is just the project folder and
            // the add-image icon path is given as the alternative.
            string imgUrl = Common.FileUtil.notExistsShowDefault(projectPath + nullStorageImage?.url, AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage);
            this.storageVideoId.Tag = nullStorageVideo;
            this.storageVideoId.Background = new ImageBrush { ImageSource = Common.FileUtil.readImage(imgUrl), Stretch = System.Windows.Media.Stretch.Uniform };
            this.storageVideoId.Click += storageVideoId_Click;
            this.removeBtn2.Background = new ImageBrush { ImageSource = Common.FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/Resources/ico-image-remove.png"), Stretch = System.Windows.Media.Stretch.UniformToFill };
            this.removeBtn2.Click += removeBtn2_Click;
        }
        private void storageVideoId_Click(object sender, RoutedEventArgs e) {
            // The selector receives the button, and Submit casts its Tag to Model.StorageVideo.
            ManageWin.EditCVideoBackgroundSelectorWindow edit = new ManageWin.EditCVideoBackgroundSelectorWindow(storageVideoId);
            edit.ShowDialog();
        }
        /// <summary>
        /// Clears the Tag and restores the add icon, so Submit saves video id 0.
        /// </summary>
        private void removeBtn2_Click(object sender, RoutedEventArgs e) {
            this.storageVideoId.Tag = null;
            this.storageVideoId.Background = new ImageBrush { ImageSource = Common.FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage), Stretch = System.Windows.Media.Stretch.Uniform };
        }

    }
}
