/*
 * Loads one stored checkbox question by id into a form with the title, options A to H, answer,
 * analysis and order, and shows its attached image, video cover and file name. The image, video
 * and file controls each keep the chosen storage record in their Tag. Selector windows are handed
 * the control itself, the remove buttons clear the Tag, and the submit handler turns each Tag back
 * into an id, using 0 for none. Submit checks the inputs, reads the record again, overwrites the
 * edited fields and saves it through QuestionCheckboxBll.update.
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
    /// EditQuestionCheckboxWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditQuestionCheckboxWindow : Window
    {
        private readonly QuestionCheckboxBll questionCheckboxBll = new QuestionCheckboxBll();
        private readonly StorageImageBll storageImageBll = new StorageImageBll();
        private readonly StorageFileBll storageFileBll = new StorageFileBll();
        private readonly StorageVideoBll storageVideoBll = new StorageVideoBll();
        /// <summary>
        /// Key of the question being edited. loadPageData and Submit_Button_Click both fetch the
        /// record with it, so it must match a stored QuestionCheckbox.
        /// </summary>
        private int id = 0;
        /// <summary>
        /// Root folder of the current project; storage urls are appended to it to build full paths.
        /// It is set once in the constructor and read only by the image label handler; the other
        /// methods compute their own local copy.
        /// </summary>
        private string fullProjectPath = "";
        public EditQuestionCheckboxWindow(int id)
        {
            this.id = id;
            // Creates the named XAML controls. loadPageData writes into them, so it must run after
            // this call.
            InitializeComponent();

            // Reads App.localStorage.currentProject.name, so a current project must already be set
            // before this window is built.
            this.fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            loadPageData();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void loadPageData()
        {
            // The record must exist, because every line below reads its fields.
            QuestionCheckbox question = questionCheckboxBll.get(id);

            this.title.Text = question.title;
            this.itemA.Text = question.itemA;
            this.itemB.Text = question.itemB;
            this.itemC.Text = question.itemC;
            this.itemD.Text = question.itemD;
            this.answer.Text = question.answer;
            this.analysis.Text = question.analysis;
            // The order number is shown as text; Submit_Button_Click parses it back with
            // DataUtil.isInt and DataUtil.ToInt.
            this.idx.Text = question.idx + "";
            this.itemE.Text = question.itemE;
            this.itemF.Text = question.itemF;
            this.itemG.Text = question.itemG;
            this.itemH.Text = question.itemH;

            // Sets the image button's Tag and background and wires its select and remove handlers.
            // Clicking the label then opens the folder of the selected image.
            loadStorageImageId(question);
            this.storageImageIdLabel.PreviewMouseLeftButtonUp += StorageImageIdLabel_PreviewMouseLeftButtonUp;

            loadStorageVideoId(question);

            // A storageFileId of 0 or less means no file: the selector shows the placeholder
            // caption with a null Tag, which Submit saves as 0.
            if (question.storageFileId > 0)
            {
                StorageFile storageFile = storageFileBll.get(question.storageFileId);
                string fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                // If the lookup returns null, storageFile?.url is null and the concatenation
                // treats it as empty, so url is just the project folder.
                string url = fullProjectPath + storageFile?.url;

                // The caption is the file name of the path returned by
                // FileUtil.notExistsShowDefault, which is given the stored path and a fallback
                // file under the application folder.
                string showFilePath = FileUtil.notExistsShowDefault(url, AppDomain.CurrentDomain.BaseDirectory + Params.BackgroundMusicNotExists);

                this.Open_storageFileId_Selector.Content = FileUtil.getFilename(showFilePath);
                // The StorageFile record itself is kept here; Submit_Button_Click and
                // storageFileIdUrl_PreviewMouseLeftButtonUp cast it back.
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
            // The selector receives the button and the placeholder caption. Submit later saves
            // whatever StorageFile the button's Tag holds when it runs.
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
            // Without a selected file, the folder of the application's fallback file is opened
            // instead.
            string showFilePath = AppDomain.CurrentDomain.BaseDirectory + Params.BackgroundMusicNotExists;
            if (storageFileTag != null)
            {
                string fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                StorageFile storageFile = (StorageFile)storageFileTag;
                // The stored url is joined to the project folder without checking that the file
                // exists.
                showFilePath = fullProjectPath + storageFile.url;
            }

            // Opens the folder that contains the file, not the file itself.
            string directoryPath = FileUtil.getDirectory(showFilePath);
            FileUtil.openFile(directoryPath);
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in this order and stop at the first failure, so each click shows at
            // most one message and nothing is saved until all of them pass. Options C to H may be
            // left blank.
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

            // The answer is normalised before it is checked and saved: " ab " becomes "AB". The ?.
            // makes a null Text give null instead of throwing.
            string answer = this.answer.Text?.Trim().ToUpper();
            // AnswerValidUtil.checkbox returns an error message; a blank result means the answer
            // is accepted.
            string answerError = AnswerValidUtil.checkbox(answer);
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

            // Only text that DataUtil.isInt accepts reaches DataUtil.ToInt further down.
            if (!DataUtil.isInt(this.idx.Text.ToString()))
            {
                MessageBox.Show("排序必须是整数；");
                return;
            }

            // Each media Tag becomes an id, and a null Tag becomes 0. A Tag of any other type
            // makes the cast throw InvalidCastException.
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

            // The record is read again so that any field not set below keeps its stored value.
            QuestionCheckbox question = questionCheckboxBll.get(id);
            question.title = this.title.Text;
            question.itemA = this.itemA.Text;
            question.itemB = this.itemB.Text;
            question.itemC = this.itemC.Text;
            question.itemD = this.itemD.Text;
            // Stores the trimmed, upper-cased answer that passed validation, not the raw box text.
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
            questionCheckboxBll.update(question);

            // Tells the ShowDialog caller that the save happened. WPF allows DialogResult only on
            // a window opened with ShowDialog.
            this.DialogResult = true;
            this.Close();
        }

        private void StorageImageIdLabel_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            StorageImage storageImage = null;
            object storageImageObj = this.storageImageId.Tag;
            string imagePath = AppDomain.CurrentDomain.BaseDirectory + Params.CAudioImageMouseDownNotExists;
            if (storageImageObj != null)
            {
                storageImage = (StorageImage)storageImageObj;
                // Uses the fullProjectPath field set in the constructor. If the image file is
                // missing, the folder of a fallback image under the application folder is opened
                // instead.
                if (FileUtil.imageIsExists(fullProjectPath + storageImage.url))
                {
                    imagePath = fullProjectPath + storageImage.url;
                }
            }

            string directoryPath = FileUtil.getDirectory(imagePath);
            FileUtil.openFile(directoryPath);
        }

        private void loadStorageImageId(QuestionCheckbox question)
        {
            StorageImage storageImage = null;
            // An id of 0 or less leaves storageImage null. The Tag is then null, and the add-image
            // icon is passed as the fallback picture.
            if (question.storageImageId > 0)
            {
                storageImage = storageImageBll.get(question.storageImageId);
            }

            string fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            string url = fullProjectPath + storageImage?.url;

            string showImagePath = FileUtil.notExistsShowDefault(url, AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage);

            // The StorageImage travels in the Tag; removeBtn_Click clears it and Submit reads its
            // id.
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
            // The selector gets the button itself, and its choice reaches Submit only through that
            // button's Tag.
            EditBackgroundImageSelectorWindow window = new EditBackgroundImageSelectorWindow(this.storageImageId);
            window.ShowDialog();
        }

        private void removeBtn_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the Tag is what removes the image, so Submit will save storageImageId as 0.
            // The stored record does not change until Submit.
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
        private void loadStorageVideoId(QuestionCheckbox question)
        {
            // The video button shows the video's cover picture, found through the video's own
            // storageImageId, while its Tag holds the StorageVideo and not the image.
            StorageImage storageImage = null;
            StorageVideo storageVideo = null;
            if (question.storageVideoId > 0)
            {
                //获取视频信息
                storageVideo = storageVideoBll.get(question.storageVideoId);
                
                //获取视频封面
                if (storageVideo != null)
                {
                    // Only runs when the video lookup returned a record; otherwise the cover stays
                    // null and the add-image icon is the fallback.
                    storageImage = storageImageBll.get(storageVideo.storageImageId);
                }
                
            }

            string fullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            string url = fullProjectPath + storageImage?.url;

            string showImagePath = FileUtil.notExistsShowDefault(url, AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage);

            // Submit reads the id of this StorageVideo as the question's storageVideoId.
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
            // Like the image selector, this window receives the video button, and its choice is
            // read back from the button's Tag.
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
            // A null Tag makes Submit save storageVideoId as 0; the background returns to the
            // add-image icon.
            this.storageVideoId.Tag = null;
            this.storageVideoId.Background = new System.Windows.Media.ImageBrush
            {
                ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage),
                Stretch = System.Windows.Media.Stretch.Uniform
            };
        }


    }
}
