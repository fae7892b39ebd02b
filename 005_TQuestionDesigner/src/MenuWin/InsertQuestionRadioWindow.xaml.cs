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
        /// Exam the new question is attached to. It is copied into the record on submit and never
        /// changed after construction.
        /// </summary>
        private int examId = 0;


        private readonly QuestionRadioBll questionRadioBll = new QuestionRadioBll();
        private readonly StorageVideoBll storageVideoBll = new StorageVideoBll();

        /// <summary>
        /// Requires App.localStorage.currentProject to be set. Both media loaders below read its
        /// name, and a null project throws before the window is shown.
        /// </summary>
        public InsertQuestionRadioWindow(int examId)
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
            // The selector gets the label itself plus the default caption, so the chosen music
            // travels back on Open_storageFileId_Selector.Tag. Submit and the folder link both
            // read that Tag.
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
            // The Tag holds a StorageFile or null. When it is null, the folder of a placeholder
            // file under the application directory is opened instead, so the link always opens
            // some folder.
            object tg = Open_storageFileId_Selector.Tag;
            string spath = System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.BackgroundMusicNotExists;
            if (tg != null)
            {
                string st = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                StorageFile storageFile = (StorageFile)tg;
                // The stored url is appended directly to the project root, so it must be relative
                // to that root.
                spath = st + storageFile.url;
            }
            string dir1 = Common.FileUtil.getDirectory(spath);//文件所在目录
            Common.FileUtil.openFile(dir1);
        }

        

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Only the title and options A and B are required. Options C to H may be left empty
            // and are stored as empty strings.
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

            // Validation runs on a trimmed, upper-cased copy. For example, " b " is checked as
            // "B".
            string sz_answer = answer.Text?.Trim().ToUpper();
            
            // The validator returns an error message, or null/whitespace when the answer is
            // acceptable. Any message blocks the insert.
            string errMsg = AnswerValidUtil.radio(sz_answer);
            if (!string.IsNullOrWhiteSpace(errMsg))
            {
                MessageBox.Show(errMsg);
                return;
            }

            // An id of 0 means "no background image". It is used when the Tag is null, for example
            // after the clear button was pressed.
            int storageImageIdInt = 0;
            object iv = storageImageId.Tag;
            if (iv != null)
            {
                // The Tag is cast directly, so anything other than a StorageImage stored there
                // throws InvalidCastException on submit.
                StorageImage storageImage = (StorageImage)iv;
                storageImageIdInt = storageImage.id;
            }
            //背景音乐
            int storageFileIdInt = 0;
            object fv = Open_storageFileId_Selector.Tag;

            if (fv != null)
            {
                // As with the image, 0 stands for "no music". A Tag of another type throws on the
                // cast.
                StorageFile storageFile = (StorageFile)fv;
                storageFileIdInt = storageFile.id;
            }


            int storageVideoIdInt = 0;
            object vv = storageVideoId.Tag;
            if (vv != null)
            {
                // 0 stands for "no video". The Tag is cast directly to StorageVideo.
                StorageVideo storageVideo = (StorageVideo)vv;
                storageVideoIdInt = storageVideo.id;
            }

            QuestionRadio qr = new QuestionRadio();
            qr.examId = examId;
            qr.title = title.Text;
            qr.itemA = itemA.Text;
            qr.itemB = itemB.Text;
            qr.itemC = itemC.Text;
            qr.itemD = itemD.Text;
            qr.answer = sz_answer;
            qr.analysis = analysis.Text;
            qr.storageImageId = storageImageIdInt;
            qr.itemE = itemE.Text;
            qr.itemF = itemF.Text;
            qr.itemG = itemG.Text;
            qr.itemH = itemH.Text;

            qr.storageFileId = storageFileIdInt;
            qr.storageVideoId = storageVideoIdInt;


            // If insert throws, the lines below do not run, so the dialog stays open and
            // DialogResult is not set.
            questionRadioBll.insert(qr);

            // Setting DialogResult to true tells the caller of ShowDialog that a question was
            // inserted. It is set only after the insert call returns.
            DialogResult = true;
            Close();
        }




        /// <summary>
        /// 初始化-背景图片下拉选择控件
        /// </summary>
        private void loadStorageImageId()
        {
            string st = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            // The "add image" icon is loaded from the application directory, not the project. A
            // null Tag together with this icon is the "nothing selected" state.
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
            // Clearing restores the same state as initial loading: a null Tag, so submit sends 0,
            // plus the "add" icon.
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
            // This placeholder path is used when nothing is selected, or when the selected image
            // file no longer exists under the project. Either way a folder still opens.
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
            // Only the containing directory is opened, not the file itself.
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
            // storageImage is always null here, so the first argument is just the project path st.
            // The button therefore shows whatever notExistsShowDefault returns for that path, with
            // the "add" icon as the fallback.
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
            // The video choice is returned through storageVideoId.Tag as a StorageVideo, which
            // submit reads.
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
            // After clearing, submit sends storageVideoId 0.
            storageVideoId.Tag = null;
            storageVideoId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage),
                Stretch = Stretch.Uniform
            };
        }
    }
}
