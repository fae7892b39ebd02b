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
        /// Exam the new true/false question belongs to. It is set once, before InitializeComponent.
        /// </summary>
        private int examId = 0;

        private readonly QuestionTfBll questionTfBll = new QuestionTfBll();

        /// <summary>
        /// Requires App.localStorage.currentProject to be non-null. The media loaders read its name
        /// during construction.
        /// </summary>
        public InsertQuestionTfWindow(int examId)
        {
            this.examId = examId;
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            //背景图片
            loadStorageImageId();

            storageImageIdLabel.PreviewMouseLeftButtonUp += storageImageIdLabel_PreviewMouseLeftButtonUp;

            //背景视频
            loadStorageVideoId();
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
            // The music choice comes back on Open_storageFileId_Selector.Tag as a StorageFile. The
            // label and the default caption are passed so the selector can update them.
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
            // A null Tag means no music is selected. The folder of a placeholder file under the
            // application directory is then opened, so the click always opens a folder.
            object tg = Open_storageFileId_Selector.Tag;
            string spath = System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.BackgroundMusicNotExists;
            if (tg != null)
            {
                string st = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                StorageFile storageFile = (StorageFile)tg;
                // The url is concatenated onto the project root, so it must be relative to it.
                spath = st + storageFile.url;
            }
            string dir1 = Common.FileUtil.getDirectory(spath);//文件所在目录
            Common.FileUtil.openFile(dir1);
        }
        

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Title, option A and option B are all required for a true/false question. An empty or
            // whitespace-only field stops the submit with a message.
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

            // The answer is checked as a trimmed, upper-cased copy. For example, " a " is
            // validated as "A".
            string sz_answer = answer.Text?.Trim().ToUpper();
            
            // A non-blank return value is an error message and cancels the insert.
            string errMsg = AnswerValidUtil.checkbox(sz_answer);
            if (!string.IsNullOrWhiteSpace(errMsg))
            {
                MessageBox.Show(errMsg);
                return;
            }

            // 0 means "no background image". It is used whenever the Tag is null.
            int storageImageIdInt = 0;
            object iv = storageImageId.Tag;
            if (iv != null)
            {
                StorageImage storageImage = (StorageImage)iv;
                storageImageIdInt = storageImage.id;
            }
            //背景音乐
            int storageFileIdInt = 0;
            // 0 means "no music". A Tag that is not a StorageFile throws on the cast.
            object fv = Open_storageFileId_Selector.Tag;
            if (fv != null)
            {
                StorageFile storageFile = (StorageFile)fv;
                storageFileIdInt = storageFile.id;
            }

            // 0 means "no video".
            int storageVideoIdInt = 0;
            object vv = storageVideoId.Tag;
            if (vv != null)
            {
                StorageVideo storageVideo = (StorageVideo)vv;
                storageVideoIdInt = storageVideo.id;
            }

            QuestionTf qr = new QuestionTf();
            qr.examId = examId;
            qr.title = title.Text;
            qr.itemA = itemA.Text;
            qr.itemB = itemB.Text;
            qr.answer = sz_answer;
            qr.analysis = analysis.Text;
            qr.storageImageId = storageImageIdInt;

            qr.storageFileId = storageFileIdInt;
            qr.storageVideoId = storageVideoIdInt;

            // If insert throws, the window stays open and DialogResult is left unset.
            questionTfBll.insert(qr);

            // DialogResult true signals the caller that a record was inserted.
            DialogResult = true;
            Close();
        }




        /// <summary>
        /// 初始化-背景图片下拉选择控件
        /// </summary>
        private void loadStorageImageId()
        {
            string st = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            // The "add" icon from the application directory, together with a null Tag, marks "no
            // image chosen".
            string spath = System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage;

            storageImageId.Tag = null;
            storageImageId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(spath),
                Stretch = Stretch.Uniform
            };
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
            // Resets the image to "none", so submit sends storageImageId 0.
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
            string st = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);

            StorageImage storageImage = null;
            object tg = storageImageId.Tag;
            // This placeholder path is used when nothing is selected or the chosen file is missing
            // from the project, so a folder is always opened.
            string sPath = System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.CAudioImageMouseDownNotExists;

            if (tg != null)
            {
                storageImage = (StorageImage)tg;
                bool isExists = Common.FileUtil.imageIsExists(st + storageImage.url);
                if (isExists)
                {
                    sPath = st + storageImage.url;
                }
            }
            string dir = Common.FileUtil.getDirectory(sPath);//文件所在目录

            Common.FileUtil.openFile(dir);
        }

        /// <summary>
        /// 初始化-背景视频选择控件
        /// </summary>
        private void loadStorageVideoId()
        {
            StorageImage storageImage = null;
            StorageVideo storageVideo = null;
            string st = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            // storageImage is always null, so only the project path st is tested. The "add" icon
            // is the fallback image.
            string spath = Common.FileUtil.notExistsShowDefault(st + storageImage?.url, System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage);

            storageVideoId.Tag = storageVideo;
            storageVideoId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(spath),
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
            // The selected video comes back through storageVideoId.Tag.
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
            // Clearing makes submit send storageVideoId 0.
            storageVideoId.Tag = null;
            storageVideoId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage),
                Stretch = Stretch.Uniform
            };
        }
    }
}
