/*
 * Edits the size, position and opacity of a results-ranking element on the design canvas. The
 * DControl held in the element's Tag fills the text boxes. On submit each field is validated in
 * order, and the record is reloaded by id, updated and saved. The Tag, the ResultsRanking control
 * and the editing object are then given the saved record before the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Model;
using Bll;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditResultsRankingAttrWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditResultsRankingAttrWindow : Window
    {
        DControlBll dControlBll = new DControlBll();
        StorageImageBll storageImageBll = new StorageImageBll();

        /// <summary>
        /// Starts as the element's Tag and is replaced by the saved record on submit; the element
        /// and editing references stay fixed for the window's lifetime.
        /// </summary>
        private DControl currDControl;
        private readonly FrameworkElement currElement;
        private readonly manage.Editing editing;

        public EditResultsRankingAttrWindow(manage.Editing editing, FrameworkElement currElement)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen; // 设置窗体居中

            this.editing = editing;
            this.currElement = currElement;
            this.currDControl = (DControl)currElement.Tag;

            init(currDControl);
        }

        private void init(DControl ctl)
        {
            // A missing storage record makes storageImage null; the ?. below then adds nothing, so
            // only the data directory path is passed on.
            StorageImage storageImage = storageImageBll.get(ctl.storageId);
            
            string dataDirectory = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            string imgUrl =  Common.FileUtil.notExistsShowDefault(dataDirectory + storageImage?.url, AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.GifNotExists);

            string imgFilename = Common.FileUtil.getFilename(imgUrl);
            string imgBasePath = Common.FileUtil.getDirectory(imgUrl);

            this.width.Text = ctl.width.ToString();
            this.height.Text = ctl.height.ToString();
            this.left.Text = ctl.left.ToString();
            this.top.Text = ctl.top.ToString();
            this.opacity.Text = ctl.opacity.ToString();
            // idx is only displayed; submit never writes it back.
            this.idx.Content = ctl.idx.ToString();
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Validation stops at the first empty or non-integer field and shows a message. The
            // Convert and int.Parse calls below therefore only see text that isInt has accepted.
            if (string.IsNullOrWhiteSpace(this.width.Text)) { MessageBox.Show("请填写宽度；"); return; }
            if (!Common.DataUtil.isInt(this.width.Text.ToString())) { MessageBox.Show("宽度必须是整数；"); return; }

            if (string.IsNullOrWhiteSpace(this.height.Text.ToString())) { MessageBox.Show("请填写高度；"); return; }
            if (!Common.DataUtil.isInt(this.height.Text.ToString())) { MessageBox.Show("高度必须是整数；"); return; }

            if (string.IsNullOrWhiteSpace(this.left.Text.ToString())) { MessageBox.Show("请填写左边距；"); return; }
            if (!Common.DataUtil.isInt(this.left.Text.ToString())) { MessageBox.Show("左边距请填写整数；"); return; }

            if (string.IsNullOrWhiteSpace(this.top.Text.ToString())) { MessageBox.Show("请填写上边距；"); return; }
            if (!Common.DataUtil.isInt(this.top.Text.ToString())) { MessageBox.Show("上边距请填写整数；"); return; }

            if (string.IsNullOrWhiteSpace(this.opacity.Text.ToString())) { MessageBox.Show("请填写透明度；"); return; }
            if (!Common.DataUtil.isInt(this.opacity.Text.ToString())) { MessageBox.Show("透明度请填写整数；"); return; }
            int opacity = Convert.ToInt32(this.opacity.Text.ToString());
            // The range 0–100 is inclusive: "100" passes, while "-1" or "101" stops here.
            if (opacity < 0 || opacity > 100) { MessageBox.Show("透明度为0-100内的整数；"); return; }

            // Reloading by id keeps every field this form does not edit at its stored value; only
            // the five fields below are overwritten.
            DControl dControl = dControlBll.get(currDControl.id);
            dControl.width = int.Parse(this.width.Text);
            dControl.height = int.Parse(this.height.Text);
            dControl.left = int.Parse(this.left.Text);
            dControl.top = int.Parse(this.top.Text);
            dControl.opacity = int.Parse(this.opacity.Text);
            dControlBll.update(dControl);
            this.currDControl = dControl;
            // Replacing the Tag lets later editors opened on this element start from the saved
            // values.
            this.currElement.Tag = this.currDControl;

            // The element must be a ResultsRanking, or this cast throws.
            TQuestionDesigner.control.ResultsRanking resultsRanking = (TQuestionDesigner.control.ResultsRanking)this.currElement;
            resultsRanking.updateElementAttr(this.currDControl, true);
            this.editing.updateEditingBorder(this.currDControl);
            this.Close();
        }
    }
}
