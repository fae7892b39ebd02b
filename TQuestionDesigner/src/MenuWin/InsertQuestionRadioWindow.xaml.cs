/*
 * Collects a new single-choice question for the exam id passed to the constructor, and saves it
 * through QuestionRadioBll when the form is submitted. The background image, video and music
 * choices are held only in the Tag of their buttons. Selector dialogs receive those buttons, the
 * remove buttons set Tag back to null, and Submit reads each Tag back as an id, using 0 when it is
 * null. The constructor runs both load methods once to show the default icons and attach click
 * handlers. The address labels open the folder of the chosen file, or of a bundled placeholder
 * file under the application directory when nothing is chosen.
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
    /// InsertQuestionRadioWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InsertQuestionRadioWindow : Window
    {
        /// <summary>
        /// Exam that every question saved by this window is attached to; set once by the
        /// constructor.
        /// </summary>
        private int examId = 0;


        /// <summary>
        /// Performs the actual insert in Submit_Button_Click; one instance serves the window's
        /// lifetime.
        /// </summary>
        private readonly QuestionRadioBll questionRadioBll = new QuestionRadioBll();
        private readonly StorageVideoBll storageVideoBll = new StorageVideoBll();

        public InsertQuestionRadioWindow(int examId)
        {
            this.examId = examId;
            // InitializeComponent creates the named controls, so it must run before the load
            // methods and handler wiring below, which all touch them.
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            //背景图片
            loadStorageImageId();

            // Clicking the image address label opens the folder of the chosen image; see
            // storageImageIdLabel_PreviewMouseLeftButtonUp.
            storageImageIdLabel.PreviewMouseLeftButtonUp += storageImageIdLabel_PreviewMouseLeftButtonUp;

            //背景视频
            loadStorageVideoId();

            // The music selector opens on mouse-up of this button, and the same button's Tag is
            // where Submit and the address handler look for the chosen StorageFile.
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
            // ShowDialog blocks until the selector closes; nothing here reads a result, the choice
            // is only picked up later from the button's Tag.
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
            // With no music chosen the path stays at the bundled placeholder under the application
            // directory; otherwise it becomes project folder plus the StorageFile's url. A
            // non-null Tag must hold a StorageFile or the cast throws InvalidCastException.
            object storageTag = Open_storageFileId_Selector.Tag;
            string filePath = System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.BackgroundMusicNotExists;
            if (storageTag != null)
            {
                // currentProject is only needed when a music file is chosen, since its name builds
                // the project folder path.
                string projectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                StorageFile storageFile = (StorageFile)storageTag;
                filePath = projectPath + storageFile.url;
            }
            string dir = Common.FileUtil.getDirectory(filePath);//文件所在目录
            Common.FileUtil.openFile(dir);
        }

        

        /// <summary>
        /// Checks run in order and the first failure shows a message and returns without saving:
        /// title, option A, option B, then the answer. Options C to H are optional and saved as
        /// typed, possibly empty.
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

            // The answer is normalised before checking and saving, so " b " is stored as "B"; the
            // ?. means a null Text gives a null answerText instead of throwing.
            string answerText = answer.Text?.Trim().ToUpper();
            
            // AnswerValidUtil.radio returns a message for an unacceptable answer; any non-blank
            // message blocks the save.
            string errMsg = AnswerValidUtil.radio(answerText);
            if (!string.IsNullOrWhiteSpace(errMsg))
            {
                MessageBox.Show(errMsg);
                return;
            }

            // A null Tag means no image was chosen or it was removed, and is saved as id 0; the
            // same rule applies to music and video below.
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

            // Title, options and analysis are copied untrimmed; only the answer is normalised.
            QuestionRadio question = new QuestionRadio();
            question.examId = examId;
            question.title = title.Text;
            question.itemA = itemA.Text;
            question.itemB = itemB.Text;
            question.itemC = itemC.Text;
            question.itemD = itemD.Text;
            question.answer = answerText;
            question.analysis = analysis.Text;
            question.storageImageId = storageImageIdInt;
            question.itemE = itemE.Text;
            question.itemF = itemF.Text;
            question.itemG = itemG.Text;
            question.itemH = itemH.Text;

            question.storageFileId = storageFileIdInt;
            question.storageVideoId = storageVideoIdInt;


            questionRadioBll.insert(question);

            // Setting DialogResult reports success to the ShowDialog caller and requires the
            // window to have been opened with ShowDialog, otherwise WPF throws
            // InvalidOperationException.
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

            // A null Tag with the add icon is the empty state that removeBtn_Click returns to.
            storageImageId.Tag = null;
            storageImageId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(filePath),
                Stretch = Stretch.Uniform
            };
            // Handlers are attached with +=, so this method must run only once per window or one
            // click would open the selector more than once.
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
            // The selector receives the button itself, and the chosen image is read back later
            // from storageImageId.Tag.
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
            // Clearing Tag is what makes Submit save image id 0; the icon swap restores the look
            // of the empty state.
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
            // The image's own folder is opened only if the file exists under the project; no
            // selection or a missing file falls back to the bundled placeholder's folder.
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
            // storageImage is always null here, so the first argument is just projectPath.
            // The button therefore shows whatever notExistsShowDefault returns for that path, with
            // the "add" icon as the fallback.
            string filePath = Common.FileUtil.notExistsShowDefault(projectPath + storageImage?.url, System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage);

            // Tag starts null, so Submit saves video id 0 until a video is chosen.
            storageVideoId.Tag = storageVideo;
            storageVideoId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(filePath),
                Stretch = Stretch.Uniform
            };
            // As with the image button, the handler is attached once here.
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
            // The video selector gets the button whose Tag Submit reads for the video id.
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
            // Same reset as removeBtn_Click, for the video button: a null Tag means id 0 on
            // submit.
            storageVideoId.Tag = null;
            storageVideoId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage),
                Stretch = Stretch.Uniform
            };
        }
    }
}
