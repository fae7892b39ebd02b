/*
 * Loads one true/false question by id into an edit form, lets the user attach or clear an image, a
 * video and a background sound file, and writes the edited record back. The constructor stores the
 * id and builds the controls, then loadPageData fills the text boxes and the three attachment
 * controls. Each attachment's current storage record is kept in its control's Tag. The selector
 * windows receive that control, and the remove buttons set its Tag to null. Submit_Button_Click
 * validates the fields, turns each Tag into an id (0 when empty), updates the stored question and
 * closes with DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Bll;
using Model;
using TQuestionDesigner.ManageWin;



namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    ///EditQuestionTfWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditQuestionTfWindow : Window
    {
        private readonly QuestionTfBll questionTfBll = new QuestionTfBll();

        private readonly StorageImageBll storageImageBll = new StorageImageBll();
        private readonly StorageFileBll storageFileBll = new StorageFileBll();


        private readonly StorageVideoBll storageVideoBll = new StorageVideoBll();

        /// <summary>
        /// Id of the question being edited, set once in the constructor. Both loadPageData and
        /// Submit_Button_Click load the record by this id.
        /// </summary>
        private int id = 0;


        /// <summary>
        /// Project root that storage urls are appended to; only the image-folder handler reads this
        /// field, the other methods compute their own local copy.
        /// </summary>
        private string fullProjectPath = "";


        public EditQuestionTfWindow(int id)
        {
            // Assigned before loadPageData runs, since loading the form depends on it.
            this.id = id;
            InitializeComponent();

            // Computed before loadPageData so the field is ready by the time any handler wired
            // there can fire.
            fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);

            loadPageData();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void loadPageData()
        {
            var item = questionTfBll.get(this.id);
            title.Text = item.title;
            itemA.Text = item.itemA;
            itemB.Text = item.itemB;
            answer.Text = item.answer;
            analysis.Text = item.analysis;
            idx.Text = item.idx.ToString();

            // The image loader also attaches the preview and remove click handlers, so
            // loadPageData must run only once per window or handlers would be attached twice.
            loadStorageImageId(item);
            storageImageIdLabel.PreviewMouseLeftButtonUp += storageImageIdLabel_PreviewMouseLeftButtonUp;

            loadStorageVideoId(item);


            // An id of 0 or less means no sound file is attached, and the button then shows the
            // "请选择" placeholder with a null Tag.
            if (item.storageFileId > 0)
            {
                var storageFile = storageFileBll.get(item.storageFileId);

                var fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                // The label shows the file name of the project file, or of the bundled placeholder
                // sound returned as the fallback.
                var bgMusicFile = Common.FileUtil.notExistsShowDefault(fullProjectPath + storageFile?.url,
                    AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.BackgroundMusicNotExists);

                Open_storageFileId_Selector.Content = Common.FileUtil.getFilename(bgMusicFile);
                // The whole StorageFile record is kept in Tag; Submit reads its id and the folder
                // handler reads its url.
                Open_storageFileId_Selector.Tag = storageFile;
            }
            else
            {
                Open_storageFileId_Selector.Content = "请选择";
                Open_storageFileId_Selector.Tag = null;
            }

            Open_storageFileId_Selector.PreviewMouseLeftButtonUp += Open_storageFileId_Selector_Click;
            storageFileIdUrl.PreviewMouseLeftButtonUp += storageFileIdUrl_PreviewMouseLeftButtonUp;

        }

        private void Open_storageFileId_Selector_Click(object sender, RoutedEventArgs e)
        {
            // The selector gets the button itself plus the same placeholder text used above.
            // Submit later reads whatever Tag the button holds.
            var editBackgroundMusicSelectorWindow = new EditBackgroundMusicSelectorWindow(Open_storageFileId_Selector, "请选择");

            editBackgroundMusicSelectorWindow.ShowDialog();
        }

        /// <summary>
        /// Opens the folder of the selected sound file, or of the bundled placeholder when nothing
        /// is selected. Unlike the image handler, the file's existence is not checked.
        /// </summary>
        private void storageFileIdUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var tag = Open_storageFileId_Selector.Tag;

            var file = AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.BackgroundMusicNotExists;
            if (tag != null)
            {
                var fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                var storage = (StorageFile) tag;
                file = fullProjectPath + storage.url;
            }

            var directory = Common.FileUtil.getDirectory(file);
            Common.FileUtil.openFile(directory);
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in a fixed order and stop at the first failure, so only one message is
            // shown per click.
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

            // The answer is trimmed and upper-cased before validation and is stored in that form,
            // so " a " becomes "A". A non-blank string from the validator is its error message.
            var answerText = answer.Text?.Trim().ToUpper();
            var answerError = Common.util.AnswerValidUtil.checkbox(answerText);
            if (!string.IsNullOrWhiteSpace(answerError))
            {
                MessageBox.Show(answerError);
                return;
            }

            if (string.IsNullOrWhiteSpace(idx.Text))
            {
                MessageBox.Show("请填写排序；");
                return;
            }

            // The integer check guards the ToInt conversion done below when saving the sort order.
            if (!Common.DataUtil.isInt(idx.Text.ToString()))
            {
                MessageBox.Show("排序必须是整数；");
                return;
            }


            // A null Tag means no attachment or a cleared one, and is saved as id 0.
            var storageImageIdTag = storageImageId.Tag;
            var storageImageIdValue = 0;
            if (storageImageIdTag != null)
            {
                var storage = (StorageImage) storageImageIdTag;
                storageImageIdValue = storage.id;
            }


            var storageFileIdTag = Open_storageFileId_Selector.Tag;
            var storageFileIdValue = 0;
            if (storageFileIdTag != null)
            {
                var storage = (StorageFile) storageFileIdTag;
                storageFileIdValue = storage.id;
            }


            var storageVideoIdTag = storageVideoId.Tag;
            var storageVideoIdValue = 0;
            if (storageVideoIdTag != null)
            {
                var storage = (StorageVideo) storageVideoIdTag;
                storageVideoIdValue = storage.id;
            }


            // Reloading the stored record keeps any field not on this form unchanged, and only the
            // form's fields are overwritten.
            var item = questionTfBll.get(id);
            item.title = title.Text;
            item.itemA = itemA.Text;
            item.itemB = itemB.Text;
            item.answer = answerText;
            item.analysis = analysis.Text;
            item.idx = Common.DataUtil.ToInt(idx.Text);
            item.storageFileId = storageFileIdValue;
            item.storageImageId = storageImageIdValue;
            item.storageVideoId = storageVideoIdValue;
            questionTfBll.update(item);

            // A true DialogResult lets the window that opened this dialog know a change was saved.
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Opens the folder of the attached image, falling back to the bundled placeholder when no
        /// image is set or its file is missing under the project path.
        /// </summary>
        private void storageImageIdLabel_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            StorageImage storageImage = null;
            var tag = storageImageId.Tag;
            var image = AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.CAudioImageMouseDownNotExists;
            if (tag != null)
            {
                storageImage = (StorageImage) tag;
                if (Common.FileUtil.imageIsExists(fullProjectPath + storageImage.url))
                {
                    image = fullProjectPath + storageImage.url;
                }
            }

            var directory = Common.FileUtil.getDirectory(image);
            Common.FileUtil.openFile(directory);
        }

        /// <summary>
        /// Looks up the image only for a positive id, shows it as the button background (the add
        /// icon when absent), stores the record in Tag and wires the click handlers.
        /// </summary>
        private void loadStorageImageId(QuestionTf question)
        {
            StorageImage storageImage = null;
            if (question.storageImageId > 0)
            {
                storageImage = storageImageBll.get(question.storageImageId);
            }

            var fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            var image = Common.FileUtil.notExistsShowDefault(fullProjectPath + storageImage?.url,
                AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage);

            // Tag is set even when null, which Submit reads as no image.
            storageImageId.Tag = storageImage;
            storageImageId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(image),
                Stretch = Stretch.Uniform
            };
            storageImageId.Click += storageImageId_Click;


            removeBtn.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/Resources/ico-image-remove.png"),
                Stretch = Stretch.UniformToFill
            };

            removeBtn.Click += removeBtn_Click;
        }

        private void storageImageId_Click(object sender, RoutedEventArgs e)
        {
            var editBackgroundImageSelectorWindow = new EditBackgroundImageSelectorWindow(storageImageId);

            editBackgroundImageSelectorWindow.ShowDialog();
        }

        /// <summary>
        /// Only the form state is reset; the stored question keeps its image until Submit saves id
        /// 0.
        /// </summary>
        private void removeBtn_Click(object sender, RoutedEventArgs e)
        {
            storageImageId.Tag = null;
            storageImageId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage),
                Stretch = Stretch.Uniform
            };
        }

        /// <summary>
        /// The video button's preview is the video's cover image, looked up through the video's own
        /// storageImageId, while Tag holds the video record. If no video is found, no image is
        /// loaded and the add icon is shown.
        /// </summary>
        private void loadStorageVideoId(QuestionTf question)
        {
            StorageImage storageImage = null;
            StorageVideo storageVideo = null;
            if (question.storageVideoId > 0)
            {
                storageVideo = storageVideoBll.get(question.storageVideoId);
                if (storageVideo != null)
                {
                    storageImage = storageImageBll.get(storageVideo.storageImageId);
                }
            }

            var fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            var image = Common.FileUtil.notExistsShowDefault(fullProjectPath + storageImage?.url,
                AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage);

            storageVideoId.Tag = storageVideo;
            storageVideoId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(image),
                Stretch = Stretch.Uniform
            };
            storageVideoId.Click += storageVideoId_Click;


            removeBtn2.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/Resources/ico-image-remove.png"),
                Stretch = Stretch.UniformToFill
            };

            removeBtn2.Click += removeBtn2_Click;
        }

        private void storageVideoId_Click(object sender, RoutedEventArgs e)
        {
            var editCVideoBackgroundSelectorWindow = new EditCVideoBackgroundSelectorWindow(storageVideoId);

            editCVideoBackgroundSelectorWindow.ShowDialog();
        }

        /// <summary>
        /// Same as the image remove button: Tag becomes null, so Submit saves video id 0.
        /// </summary>
        private void removeBtn2_Click(object sender, RoutedEventArgs e)
        {
            storageVideoId.Tag = null;
            storageVideoId.Background = new ImageBrush
            {
                ImageSource = Common.FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.icoAddImage),
                Stretch = Stretch.Uniform
            };
        }
    }
}
