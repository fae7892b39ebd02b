/*
 * Loads one stored radio question by id into a form with the title, options A to H, answer,
 * analysis and order, and shows its attached image, video cover and file name. Each media control
 * stores the chosen storage record in its Tag: selector windows receive the control, the remove
 * buttons set the Tag to null, and Submit_Button_Click turns each Tag into an id, or 0 if empty.
 * On submit the inputs are checked, the record is fetched again, the form values are copied onto
 * it and QuestionRadioBll.update saves it.
 */
using Bll;
using Common;
using Common.Data;
using Common.util;
using Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TQuestionDesigner.ManageWin;

namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// EditQuestionRadioWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditQuestionRadioWindow : Window
    {
        private readonly QuestionRadioBll questionRadioBll = new QuestionRadioBll();
        private readonly StorageImageBll storageImageBll = new StorageImageBll();
        private readonly StorageFileBll storageFileBll = new StorageFileBll();
        private readonly StorageVideoBll storageVideoBll = new StorageVideoBll();
        /// <summary>
        /// Key of the radio question being edited; it is used both to load the form and to fetch
        /// the record again on submit.
        /// </summary>
        private int id = 0;
        /// <summary>
        /// Project root prefixed to stored urls. It is set in the constructor and used by the image
        /// label handler; other methods build a local copy.
        /// </summary>
        private string fullProjectPath = "";
        public EditQuestionRadioWindow(int id)
        {
            this.id = id;
            // Must come before loadPageData, which fills the controls this call creates.
            InitializeComponent();

            // Needs App.localStorage.currentProject to be set, since its name is read here.
            this.fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            loadPageData();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void loadPageData()
        {
            // Every following line reads from question, so a record must exist for id.
            QuestionRadio question = questionRadioBll.get(id);

            this.title.Text = question.title;
            this.itemA.Text = question.itemA;
            this.itemB.Text = question.itemB;
            this.itemC.Text = question.itemC;
            this.itemD.Text = question.itemD;
            this.answer.Text = question.answer;
            this.analysis.Text = question.analysis;
            // The int order is shown as text and parsed back on submit.
            this.idx.Text = question.idx + "";
            this.itemE.Text = question.itemE;
            this.itemF.Text = question.itemF;
            this.itemG.Text = question.itemG;
            this.itemH.Text = question.itemH;

            // The image and video loaders set Tags and backgrounds and attach the select and
            // remove click handlers.
            loadStorageImageId(question);
            this.storageImageIdLabel.PreviewMouseLeftButtonUp += StorageImageIdLabel_PreviewMouseLeftButtonUp;

            loadStorageVideoId(question);

            // With no file id above 0, the selector shows the placeholder caption and a null Tag,
            // which Submit turns into storageFileId 0.
            if (question.storageFileId > 0)
            {
                StorageFile storageFile = storageFileBll.get(question.storageFileId);
                string fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);

                // A null lookup result makes storageFile?.url null, which concatenates as empty,
                // leaving only the project folder.
                string url = fullProjectPath + storageFile?.url;

                // The path returned by FileUtil.notExistsShowDefault, given the stored path and an
                // application fallback, supplies the file name shown on the button.
                string showFilePath = FileUtil.notExistsShowDefault(url, AppDomain.CurrentDomain.BaseDirectory + Params.BackgroundMusicNotExists);

                this.Open_storageFileId_Selector.Content = FileUtil.getFilename(showFilePath);
                // Stores the StorageFile record, which both the folder handler and Submit cast
                // back from the Tag.
                this.Open_storageFileId_Selector.Tag = storageFile;
            }
            else
            {
                this.Open_storageFileId_Selector.Content = "请选择";
                this.Open_storageFileId_Selector.Tag = null;
            }
            this.Open_storageFileId_Selector.PreviewMouseLeftButtonUp += Open_storageFileId_Selector_Click;
            this.storageFileIdUrl.PreviewMouseLeftButtonUp += storageFileIdUrl_PreviewMouseLeftButtonUp;
        }

        /// <summary>
        /// 选择文件按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Open_storageFileId_Selector_Click(object sender, RoutedEventArgs e)
        {
            // Hands the button and its placeholder caption to the selector; the file that gets
            // saved is whatever the button's Tag holds at submit.
            EditBackgroundMusicSelectorWindow window = new EditBackgroundMusicSelectorWindow(this.Open_storageFileId_Selector, "请选择");
            window.ShowDialog();
        }

        /// <summary>
        /// 根据路径打开文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void storageFileIdUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            object storageFileTag = this.Open_storageFileId_Selector.Tag;
            // Without a selected file, this fallback path under the application folder decides
            // which folder opens.
            string showFilePath = AppDomain.CurrentDomain.BaseDirectory + Params.BackgroundMusicNotExists;
            if (storageFileTag != null)
            {
                string fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                StorageFile storageFile = (StorageFile)storageFileTag;
                showFilePath = fullProjectPath + storageFile.url;
            }

            // The containing folder is opened rather than the file.
            string directoryPath = FileUtil.getDirectory(showFilePath);
            FileUtil.openFile(directoryPath);
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Validation stops at the first failing check, so a click shows at most one message
            // and nothing is saved. Options C to H are optional.
            if (string.IsNullOrWhiteSpace(this.title.Text))
            {
                MessageBox.Show("请填写标题；");
                return;
            }

            if (string.IsNullOrWhiteSpace(this.itemA.Text))
            {
                MessageBox.Show("请填写选项A；");
                return;
            }

            if (string.IsNullOrWhiteSpace(this.itemB.Text))
            {
                MessageBox.Show("请填写选项B；");
                return;
            }

            // Trimmed and upper-cased before checking, so " b " is validated and saved as "B".
            string answer = this.answer.Text?.Trim().ToUpper();
            // AnswerValidUtil.radio returns a message when it rejects the answer; a blank return
            // lets saving continue.
            string answerError = AnswerValidUtil.radio(answer);
            if (!string.IsNullOrWhiteSpace(answerError))
            {
                MessageBox.Show(answerError);
                return;
            }

            if (string.IsNullOrWhiteSpace(this.idx.Text))
            {
                MessageBox.Show("请填写排序；");
                return;
            }

            // DataUtil.ToInt below only ever sees text that DataUtil.isInt has accepted.
            if (!DataUtil.isInt(this.idx.Text.ToString()))
            {
                MessageBox.Show("排序必须是整数；");
                return;
            }

            // Turns the image, file and video Tags into ids, using 0 when a Tag is null. The casts
            // throw InvalidCastException if a Tag holds another type.
            int storageImageId = 0;
            object storageImageObj = this.storageImageId.Tag;
            if (storageImageObj != null)
            {
                StorageImage storageImage = (StorageImage)storageImageObj;
                storageImageId = storageImage.id;
            }

            int storageFileId = 0;
            object storageFileObj = this.Open_storageFileId_Selector.Tag;
            if (storageFileObj != null)
            {
                StorageFile storageFile = (StorageFile)storageFileObj;
                storageFileId = storageFile.id;
            }

            int storageVideoId = 0;
            object storageVideoObj = this.storageVideoId.Tag;
            if (storageVideoObj != null)
            {
                StorageVideo storageVideo = (StorageVideo)storageVideoObj;
                storageVideoId = storageVideo.id;
            }

            // Fetches the record again so that fields not assigned below keep their stored values.
            QuestionRadio question = questionRadioBll.get(id);
            question.title = this.title.Text;
            question.itemA = this.itemA.Text;
            question.itemB = this.itemB.Text;
            question.itemC = this.itemC.Text;
            question.itemD = this.itemD.Text;
            // Saves the normalised answer that passed validation.
            question.answer = answer;
            question.analysis = this.analysis.Text;
            question.idx = DataUtil.ToInt(this.idx.Text);
            question.storageImageId = storageImageId;
            question.itemE = this.itemE.Text;
            question.itemF = this.itemF.Text;
            question.itemG = this.itemG.Text;
            question.itemH = this.itemH.Text;
            question.storageFileId = storageFileId;
            question.storageVideoId = storageVideoId;
            questionRadioBll.update(question);

            // The ShowDialog caller receives true; setting DialogResult requires that the window
            // was opened modally.
            this.DialogResult = true;
            this.Close();
        }

        private void StorageImageIdLabel_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            StorageImage storageImage = null;
            object storageImageObj = this.storageImageId.Tag;
            // Fallback folder target, used when no image is selected or the selected file does not
            // exist.
            string imagePath = AppDomain.CurrentDomain.BaseDirectory + Params.CAudioImageMouseDownNotExists;
            if (storageImageObj != null)
            {
                storageImage = (StorageImage)storageImageObj;
                // Uses the constructor-set field fullProjectPath.
                if (FileUtil.imageIsExists(fullProjectPath + storageImage.url))
                {
                    imagePath = fullProjectPath + storageImage.url;
                }
            }

            string directoryPath = FileUtil.getDirectory(imagePath);
            FileUtil.openFile(directoryPath);
        }

        private void loadStorageImageId(QuestionRadio question)
        {
            StorageImage storageImage = null;
            // No image id above 0 leaves the Tag null, and the add-image icon is supplied as the
            // fallback picture.
            if (question.storageImageId > 0)
            {
                storageImage = storageImageBll.get(question.storageImageId);
            }

            string fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            string url = fullProjectPath + storageImage?.url;

            string showImagePath = FileUtil.notExistsShowDefault(url, AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage);

            // Tag holds the StorageImage read by Submit and cleared by removeBtn_Click.
            this.storageImageId.Tag = storageImage;
            this.storageImageId.Background = new System.Windows.Media.ImageBrush
            {
                ImageSource = FileUtil.readImage(showImagePath),
                Stretch = System.Windows.Media.Stretch.Uniform
            };
            this.storageImageId.Click += new RoutedEventHandler(storageImageId_Click);

            this.removeBtn.Background = new System.Windows.Media.ImageBrush
            {
                ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/Resources/ico-image-remove.png"),
                Stretch = System.Windows.Media.Stretch.UniformToFill
            };
            this.removeBtn.Click += new RoutedEventHandler(removeBtn_Click);
        }

        private void storageImageId_Click(object sender, RoutedEventArgs e)
        {

            // The selector is given the image button, so its choice comes back only through that
            // button's Tag.
            EditBackgroundImageSelectorWindow window = new EditBackgroundImageSelectorWindow(this.storageImageId);
            window.ShowDialog();
        }

        private void removeBtn_Click(object sender, RoutedEventArgs e)
        {
            // Removing only clears the Tag and resets the icon; Submit then saves storageImageId
            // 0.
            this.storageImageId.Tag = null;
            this.storageImageId.Background = new System.Windows.Media.ImageBrush
            {
                ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage),
                Stretch = System.Windows.Media.Stretch.Uniform
            };
        }

        /// <summary>
        /// 加载视频
        /// </summary>
        /// <param name="question"></param>
        private void loadStorageVideoId(QuestionRadio question)
        {
            // The button displays the video's cover picture, found through the video's
            // storageImageId, while the Tag stores the StorageVideo itself.
            StorageImage storageImage = null;
            StorageVideo storageVideo = null;
            if (question.storageVideoId > 0)
            {
                //获取视频信息
                storageVideo = storageVideoBll.get(question.storageVideoId);

                //获取视频封面
                if (storageVideo != null)
                {
                    // Only looked up when the video record was found; otherwise the add-image icon
                    // is used.
                    storageImage = storageImageBll.get(storageVideo.storageImageId);
                }

            }

            string fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            string url = fullProjectPath + storageImage?.url;

            string showImagePath = FileUtil.notExistsShowDefault(url, AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage);

            // Submit reads this StorageVideo's id as storageVideoId.
            this.storageVideoId.Tag = storageVideo;
            this.storageVideoId.Background = new System.Windows.Media.ImageBrush
            {
                ImageSource = FileUtil.readImage(showImagePath),
                Stretch = System.Windows.Media.Stretch.Uniform
            };
            this.storageVideoId.Click += new RoutedEventHandler(storageVideoId_Click);

            this.removeBtn2.Background = new System.Windows.Media.ImageBrush
            {
                ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/Resources/ico-image-remove.png"),
                Stretch = System.Windows.Media.Stretch.UniformToFill
            };
            this.removeBtn2.Click += new RoutedEventHandler(removeBtn2_Click);
        }

        /// <summary>
        /// 选择视频文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void storageVideoId_Click(object sender, RoutedEventArgs e)
        {
            // The selector receives the video button, and its choice is read back from the
            // button's Tag at submit.
            EditCVideoBackgroundSelectorWindow window = new EditCVideoBackgroundSelectorWindow(this.storageVideoId);
            window.ShowDialog();
        }

        /// <summary>
        /// 移除视频
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void removeBtn2_Click(object sender, RoutedEventArgs e)
        {
            // With a null Tag, Submit saves storageVideoId as 0; the icon returns to add-image.
            this.storageVideoId.Tag = null;
            this.storageVideoId.Background = new System.Windows.Media.ImageBrush
            {
                ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage),
                Stretch = System.Windows.Media.Stretch.Uniform
            };
        }


    }
}
