/*
 * A dialog that collects a new exam's settings, checks them and inserts one exam record. The
 * settings are the name, the score per question, the answer time, the pause before the next
 * question, the right and wrong feedback audio, the right and wrong colors and the answer mode.
 * loadPageData fills in defaults and wires the handlers. Chosen audio is held in each selector
 * button's Tag as a storage file object, and chosen colors as hex strings in the color buttons'
 * Tag. Submit reads those Tags, falls back to id 0 or a default color, inserts the exam, then
 * closes with DialogResult true. Clicking an audio label opens the folder of the chosen or default
 * audio file.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TQuestionDesigner.MenuWin {
    public partial class InsertExamWindow : Window {
        /// <summary>
        /// Used by Submit to insert the finished exam record.
        /// </summary>
        readonly Bll.ExamBll examBll = new Bll.ExamBll();
        readonly Bll.StorageFileBll storageFileBll = new Bll.StorageFileBll();

        public InsertExamWindow() {
            InitializeComponent();
            // Must follow InitializeComponent, because loadPageData reads and wires controls
            // declared in the XAML.
            loadPageData();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        void loadPageData() {
            // These defaults (10, 30, 3) already pass every check in Submit, so an exam can be
            // saved after entering only a name.
            scorePerQuestion.Text = "10";
            secondsPerQuestion.Text = "30";
            secondsGotoNextPage.Text = "3";
            // The label shows the default audio file's name, while a null Tag marks that no audio
            // was picked; Submit turns a null Tag into id 0.
            Open_RightAudio_Selector.Content = Common.FileUtil.getFilename(Common.Data.Params.RightAudioNotExists);
            Open_RightAudio_Selector.Tag = null;
            Open_WrongAudio_Selector.Content = Common.FileUtil.getFilename(Common.Data.Params.WrongAudioNotExists);
            Open_WrongAudio_Selector.Tag = null;
            Open_RightAudio_Selector.PreviewMouseLeftButtonUp += Open_RightAudio_Selector_Click;
            rightAudioUrl.PreviewMouseLeftButtonUp += rightAudioUrl_PreviewMouseLeftButtonUp;
            Open_WrongAudio_Selector.PreviewMouseLeftButtonUp += Open_WrongAudio_Selector_Click;
            wrongAudioUrl.PreviewMouseLeftButtonUp += wrongAudioUrl_PreviewMouseLeftButtonUp;
            // Tag holds the hex without '#' and Background is built from the same value with '#';
            // Submit reads only Tag, so the two must be kept matching.
            rightColor.Tag = "2ba245";
            rightColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2ba245"));
            wrongColor.Tag = "ff0000";
            wrongColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ff0000"));
            rightColor.Click += rightColor_Click;
            // Both buttons share one handler, which updates whichever button raised the event
            // through sender.
            wrongColor.Click += rightColor_Click;
            // Selects the answerWay item whose Tag converts to 0.
            initCombox(0);
        }

        /// <summary>
        /// Each check shows a message and returns, so only the first failing field is reported and
        /// nothing is saved.
        /// </summary>
        void Submit_Button_Click(object sender, RoutedEventArgs e) {
            if (string.IsNullOrWhiteSpace(name.Text)) {
                MessageBox.Show("请填写试卷名；");
                return;
            }
            if (string.IsNullOrWhiteSpace(scorePerQuestion.Text)) {
                MessageBox.Show("请填写页面每题分数；");
                return;
            }
            // Score only has to be an integer; unlike the two time fields, zero or negative values
            // pass.
            if (!Common.DataUtil.isInt(scorePerQuestion.Text.ToString())) {
                MessageBox.Show("每题分数必须是整数；");
                return;
            }
            if (string.IsNullOrWhiteSpace(secondsPerQuestion.Text.ToString())) {
                MessageBox.Show("请填写每题答题时间；");
                return;
            }
            if (!Common.DataUtil.isInt(secondsPerQuestion.Text.ToString())) {
                MessageBox.Show("每题答题时间必须是整数；");
                return;
            }
            // Int32.Parse runs only after isInt has accepted the same text.
            if (Int32.Parse(secondsPerQuestion.Text) <= 0) {
                MessageBox.Show("每题答题时间必须大于0；");
                return;
            }
            if (string.IsNullOrWhiteSpace(secondsGotoNextPage.Text.ToString())) {
                MessageBox.Show("请填写答题后停顿时间；");
                return;
            }
            if (!Common.DataUtil.isInt(secondsGotoNextPage.Text.ToString())) {
                MessageBox.Show("答题后停顿时间必须是整数；");
                return;
            }
            if (Int32.Parse(secondsGotoNextPage.Text) <= 0) {
                MessageBox.Show("答题后停顿时间必须大于0；");
                return;
            }
            // The selector window leaves a Model.StorageFile in Tag; a value of any other type
            // there would make the cast throw.
            int rightAudioId = 0;
            var rightAudio = Open_RightAudio_Selector.Tag;
            if (rightAudio != null) {
                Model.StorageFile storageFile = (Model.StorageFile)rightAudio;
                rightAudioId = storageFile.id;
            }
            int wrongAudioId = 0;
            var wrongAudio = Open_WrongAudio_Selector.Tag;
            if (wrongAudio != null) {
                Model.StorageFile storageFile = (Model.StorageFile)wrongAudio;
                wrongAudioId = storageFile.id;
            }
            // Used only when Tag is null or blank; picked colors are six hex digits, while this
            // fallback has eight.
            string rightColorStr = "ff000000";
            if (rightColor.Tag != null) {
                string colorTag = rightColor.Tag.ToString();
                if (!string.IsNullOrWhiteSpace(colorTag)) {
                    rightColorStr = colorTag;
                }
            }
            string wrongColorStr = "ff000000";
            if (wrongColor.Tag != null) {
                string colorTag = wrongColor.Tag.ToString();
                if (!string.IsNullOrWhiteSpace(colorTag)) {
                    wrongColorStr = colorTag;
                }
            }
            // Mode stays 0 when nothing is selected or the item has no Tag; a Tag of "1" converts
            // to 1.
            int answerWayVal = 0;
            System.Windows.Controls.ComboBoxItem selectedItem=(System.Windows.Controls.ComboBoxItem)answerWay.SelectedItem;
            if (selectedItem!=null) {
                if (selectedItem.Tag != null) {
                    answerWayVal = Convert.ToInt32(selectedItem.Tag);
                }
            }
            Model.Exam insertVo = new Model.Exam();
            insertVo.name = name.Text;
            insertVo.scorePerQuestion = Int32.Parse(scorePerQuestion.Text);
            insertVo.secondsPerQuestion = Int32.Parse(secondsPerQuestion.Text);
            insertVo.secondsGotoNextQuestion = Int32.Parse(secondsGotoNextPage.Text);
            insertVo.rightAudioId = rightAudioId;
            insertVo.wrongAudioId = wrongAudioId;
            insertVo.rightColor = rightColorStr;
            insertVo.wrongColor = wrongColorStr;
            insertVo.answerWay = answerWayVal;
            // Setting DialogResult on a window shown with ShowDialog ends the dialog and lets the
            // caller see that an exam was added.
            examBll.insert(insertVo);
            this.DialogResult = true;
            this.Close();
        }
        /// <summary>
        /// With no audio chosen, the path is the app base directory plus the default audio path;
        /// otherwise it is the project folder plus the file's relative url. The folder is opened,
        /// not the file.
        /// </summary>
        private void rightAudioUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            var storageTag = Open_RightAudio_Selector.Tag;
            string url = AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.RightAudioNotExists;
            if (storageTag != null) {
                string prefix = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                Model.StorageFile storageFile = (Model.StorageFile)storageTag;
                url = prefix + storageFile.url;

            }
            string directory = Common.FileUtil.getDirectory(url);
            Common.FileUtil.openFile(directory);
        }
        private void wrongAudioUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            var storageTag = Open_WrongAudio_Selector.Tag;
            string url = AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.WrongAudioNotExists;
            if (storageTag != null) {
                string prefix = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                Model.StorageFile storageFile = (Model.StorageFile)storageTag;
                url = prefix + storageFile.url;
            }
            string directory = Common.FileUtil.getDirectory(url);
            Common.FileUtil.openFile(directory);
        }
        /// <summary>
        /// ShowDialog blocks until the selector closes; Submit later reads whatever Tag is left on
        /// this button.
        /// </summary>
        private void Open_RightAudio_Selector_Click(object sender, RoutedEventArgs e) {
            ManageWin.EditBackgroundMusicSelectorWindow win = new ManageWin.EditBackgroundMusicSelectorWindow(Open_RightAudio_Selector, Common.Data.Params.RightAudioNotExists);
            win.ShowDialog(); //对话框
        }
        private void Open_WrongAudio_Selector_Click(object sender, RoutedEventArgs e) {
            ManageWin.EditBackgroundMusicSelectorWindow win = new ManageWin.EditBackgroundMusicSelectorWindow(Open_WrongAudio_Selector,Common.Data.Params.WrongAudioNotExists);
            win.ShowDialog(); //对话框
        }


        /// <summary>
        /// Uses the shared App color dialog, always starting from Pink rather than the button's
        /// current color; Cancel leaves the button unchanged.
        /// </summary>
        private void rightColor_Click(object sender, RoutedEventArgs e) {
            System.Windows.Forms.ColorDialog colorDialog = App.colorDialog;
            colorDialog.AllowFullOpen = true;
            colorDialog.FullOpen = true;
            colorDialog.ShowHelp = true;
            colorDialog.Color = System.Drawing.Color.Pink;
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
            System.Drawing.Color selectedColor = colorDialog.Color;
            // For R=43, G=162, B=69 this gives "2B"+"A2"+"45" = "2BA245".
            string colorHex = toHex(selectedColor.R) + toHex(selectedColor.G) + toHex(selectedColor.B);
            Button btn = (Button)sender;
            btn.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + colorHex));
            btn.Tag = colorHex;
        }


        /// <summary>
        /// Pads single-digit results to two uppercase hex digits: 10 gives "A", then "0A"; 255
        /// gives "FF".
        /// </summary>
        public String toHex(int digit) {
            string hex = digit.ToString("X");
            if (hex.Length == 1) {
                hex = "0" + hex;
            }
            return hex;
        }

        /// <summary>
        /// Every item whose Tag converts to currVal is selected; Convert.ToInt32 of a null Tag
        /// gives 0, so an item with no Tag matches currVal 0.
        /// </summary>
        void initCombox(int currVal) {
            foreach (System.Windows.Controls.ComboBoxItem item in answerWay.Items){
                int itemValue = Convert.ToInt32(item.Tag);
                if(itemValue== currVal) {
                    item.IsSelected = true;
                }
            }
        }
    }
}
