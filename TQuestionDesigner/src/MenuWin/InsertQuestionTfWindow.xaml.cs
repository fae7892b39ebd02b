/*
 * Collects a two-option question (title, options A and B, answer, analysis and optional image,
 * music and video) for the exam id given to the constructor, and saves it through QuestionTfBll
 * when submitted. Media choices live only in the Tag of their buttons. Selector dialogs are handed
 * those buttons, remove buttons set Tag back to null, and Submit turns each Tag into an id, 0 when
 * null. The constructor runs both load methods once to show default icons and attach handlers, and
 * the address labels open the folder of the chosen file or of a bundled placeholder.
 */
using Bll;
using Common.util;
using Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TQuestionDesigner.ManageWin;

namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// InsertQuestionTfWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InsertQuestionTfWindow : System.Windows.Window
    {
        /// <summary>
        /// Copied into each question this window saves; fixed by the constructor.
        /// </summary>
        private int examId = 0;

        /// <summary>
        /// Used only by Submit_Button_Click to store the finished question.
        /// </summary>
        private readonly QuestionTfBll questionTfBll = new QuestionTfBll();

        public InsertQuestionTfWindow(int examId)
        {
            this.examId = examId;
            // Must come before the load methods, which use controls that InitializeComponent
            // creates.
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            //背景图片
            loadStorageImageId();

            storageImageIdLabel.PreviewMouseLeftButtonUp += storageImageIdLabel_PreviewMouseLeftButtonUp;

            //背景视频
            loadStorageVideoId();
            // Mouse-up opens the music selector; the chosen StorageFile is later read from this
            // button's Tag.
            Open_storageFileId_Selector.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(Open_storageFileId_Selector_Click);
            storageFileIdUrl.PreviewMouseLeftButtonUp += storageFileIdUrl_PreviewMouseLeftButtonUp;
        }
        /// <summary>
        /// 背景音乐-打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Open_storageFileId_Selector_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the selector closes; the choice is read only at submit or on
            // an address click, from the button's Tag.
            EditBackgroundMusicSelectorWindow editBackgroundMusicSelectorWindow = new EditBackgroundMusicSelectorWindow(Open_storageFileId_Selector, "请选择");
            editBackgroundMusicSelectorWindow.ShowDialog();
        }

        /// <summary>
        /// 背景音乐-地址单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void storageFileIdUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Starts from the bundled placeholder file; a chosen StorageFile replaces it with
            // project folder plus its url. Only the containing folder is opened, not the file
            // itself.
            object storageTag = Open_storageFileId_Selector.Tag;
            string filePath = System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.BackgroundMusicNotExists;
            if (storageTag != null)
            {
                // The project path is built only when a file is chosen, so currentProject is
                // needed only in that case.
                string projectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                StorageFile storageFile = (StorageFile)storageTag;
                filePath = projectPath + storageFile.url;
            }
            string dir = Common.FileUtil.getDirectory(filePath);//文件所在目录
            Common.FileUtil.openFile(dir);
        }
        

        /// <summary>
        /// The first failing check shows its message and stops the save: title, then option A, then
        /// option B, then the answer.
        /// </summary>
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(title.Text))
            {
                MessageBox.Show("请填写标题；");
                return;
            }

            if (string.IsNullOrWhiteSpace(itemA.Text))
            {
                MessageBox.Show("请填写选项A；");
                return;
            }
            if (string.IsNullOrWhiteSpace(itemB.Text))
            {
                MessageBox.Show("请填写选项B；");
                return;
            }

            // Trimmed and upper-cased before validation and storage, e.g. " a" becomes "A"; a null
            // Text yields null rather than throwing.
            string answerText = answer.Text?.Trim().ToUpper();
            
            // AnswerValidUtil decides whether the answer is acceptable; a non-blank return is
            // shown and aborts the save.
            string errMsg = AnswerValidUtil.checkbox(answerText);
            if (!string.IsNullOrWhiteSpace(errMsg))
            {
                MessageBox.Show(errMsg);
                return;
            }

            // Each media id defaults to 0; a non-null Tag must hold the matching Storage type or
            // the cast throws InvalidCastException.
            int storageImageIdInt = 0;
            object imageTag = storageImageId.Tag;
            if (imageTag != null)
            {
                StorageImage storageImage = (StorageImage)imageTag;
                storageImageIdInt = storageImage.id;
            }
            //背景音乐
            int storageFileIdInt = 0;
            object fileTag = Open_storageFileId_Selector.Tag;
            if (fileTag != null)
            {
                StorageFile storageFile = (StorageFile)fileTag;
                storageFileIdInt = storageFile.id;
            }

            int storageVideoIdInt = 0;
            object videoTag = storageVideoId.Tag;
            if (videoTag != null)
            {
                StorageVideo storageVideo = (StorageVideo)videoTag;
                storageVideoIdInt = storageVideo.id;
            }

            // Only options A and B are stored for this question; text fields are saved untrimmed
            // apart from the answer.
            QuestionTf question = new QuestionTf();
            question.examId = examId;
            question.title = title.Text;
            question.itemA = itemA.Text;
            question.itemB = itemB.Text;
            question.answer = answerText;
            question.analysis = analysis.Text;
            question.storageImageId = storageImageIdInt;

            question.storageFileId = storageFileIdInt;
            question.storageVideoId = storageVideoIdInt;

            questionTfBll.insert(question);

            // DialogResult true tells the caller of ShowDialog that a question was inserted; it is
            // valid only for a window shown as a dialog.
            DialogResult = true;
            Close();
        }




        /// <summary>
        /// 初始化-背景图片下拉选择控件
        /// </summary>
        private void loadStorageImageId()
        {
            string projectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            string filePath = System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage;

            // A null Tag plus the add icon is the empty state, restored later by removeBtn_Click.
            storageImageId.Tag = null;
            storageImageId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(filePath),
                Stretch = Stretch.Uniform
            };
            // Attached with +=, so a second call would make one click open two selectors.
            storageImageId.Click += new RoutedEventHandler(storageImageId_Click);

            removeBtn.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(System.AppDomain.CurrentDomain.BaseDirectory + "/Resources/ico-image-remove.png"),
                Stretch = Stretch.UniformToFill
            };

            removeBtn.Click += new RoutedEventHandler(removeBtn_Click);
        }

        /// <summary>
        /// 打开（背景图片）文件选择器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void storageImageId_Click(object sender, RoutedEventArgs e)
        {
            // The chosen image is written back to storageImageId.Tag, which is passed in.
            EditBackgroundImageSelectorWindow editBackgroundImageSelectorWindow = new EditBackgroundImageSelectorWindow(storageImageId);
            editBackgroundImageSelectorWindow.ShowDialog();
        }

        /// <summary>
        /// （背景图片）清除选择的文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void removeBtn_Click(object sender, RoutedEventArgs e)
        {
            // With Tag null, the next submit stores image id 0.
            storageImageId.Tag = null;
            storageImageId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage),
                Stretch = Stretch.Uniform
            };
        }


        /// <summary>
        /// （背景图片地址）单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void storageImageIdLabel_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Falls back to the bundled placeholder's folder when no image is chosen or
            // imageIsExists reports the project copy missing.
            string projectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);

            StorageImage storageImage = null;
            object storageTag = storageImageId.Tag;
            string filePath = System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.CAudioImageMouseDownNotExists;

            if (storageTag != null)
            {
                storageImage = (StorageImage)storageTag;
                bool isExists = Common.FileUtil.imageIsExists(projectPath + storageImage.url);
                if (isExists)
                {
                    filePath = projectPath + storageImage.url;
                }
            }
            string dir = Common.FileUtil.getDirectory(filePath);//文件所在目录

            Common.FileUtil.openFile(dir);
        }

        /// <summary>
        /// 初始化-背景视频选择控件
        /// </summary>
        private void loadStorageVideoId()
        {
            StorageImage storageImage = null;
            StorageVideo storageVideo = null;
            string projectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            // storageImage is always null, so only projectPath is tested. The "add" icon
            // is the fallback image.
            string filePath = Common.FileUtil.notExistsShowDefault(projectPath + storageImage?.url, System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage);

            // Tag starts null, meaning no video and id 0 at submit.
            storageVideoId.Tag = storageVideo;
            storageVideoId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(filePath),
                Stretch = Stretch.Uniform
            };
            storageVideoId.Click += new RoutedEventHandler(storageVideoId_Click);

            removeBtn2.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(System.AppDomain.CurrentDomain.BaseDirectory + "/Resources/ico-image-remove.png"),
                Stretch = Stretch.UniformToFill
            };

            removeBtn2.Click += new RoutedEventHandler(removeBtn2_Click);
        }

        /// <summary>
        /// 打开文件选择器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void storageVideoId_Click(object sender, RoutedEventArgs e)
        {
            // The selector is given the video button, whose Tag Submit reads.
            EditCVideoBackgroundSelectorWindow editCVideoBackgroundSelectorWindow = new EditCVideoBackgroundSelectorWindow(storageVideoId);
            editCVideoBackgroundSelectorWindow.ShowDialog();
        }

        /// <summary>
        /// （背景视频）清除选择的文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void removeBtn2_Click(object sender, RoutedEventArgs e)
        {
            // Resets the video button to its empty state, so submit stores video id 0.
            storageVideoId.Tag = null;
            storageVideoId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage),
                Stretch = Stretch.Uniform
            };
        }
    }
}
