using System.Windows;
using System.Windows.Controls;

using Bll;
using Model;

namespace TQuestionDesigner.MenuWin {
    /// <summary>
    /// CfgBigScreenWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CfgBigScreenWindow : Window
    {
        private readonly CfgBigScreenBll cfgBigScreenBll = new CfgBigScreenBll();

        public CfgBigScreenWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData();
        }

        private void loadPageData()
        {
            // Settings live in a single row with id 1; both load and save read that row.
            CfgBigScreen m = cfgBigScreenBll.get(1);
            Common.util.ComboBoxUtil.initComboBox(dialogPosition, m.dialogPosition);
            Common.util.ComboBoxUtil.initComboBox(dialogCloseBtnPosition, m.dialogCloseBtnPosition);
            isOneMoreDialog.IsChecked = m.isOneMoreDialog;
            isHideDialogShadowLayer.IsChecked = m.isHideDialogShadowLayer;
            isClickClose.IsChecked = m.isClickClose;
        }

        /// <summary>
        /// The row is fetched again before saving so fields not on this form keep their stored
        /// values.
        /// </summary>
        private void Submit_Button_Click(object sender, RoutedEventArgs e) {
            int dialogPosition1 = Common.util.ComboBoxUtil.getIntValue(dialogPosition);
            int dialogCloseBtnPosition1 = Common.util.ComboBoxUtil.getIntValue(dialogCloseBtnPosition);

            CfgBigScreen m = cfgBigScreenBll.get(1);
            m.dialogPosition = dialogPosition1;
            m.dialogCloseBtnPosition = dialogCloseBtnPosition1;
            // These checkboxes are not three-state, so .Value does not throw.
            m.isOneMoreDialog = isOneMoreDialog.IsChecked.Value;
            m.isHideDialogShadowLayer = isHideDialogShadowLayer.IsChecked.Value;
            m.isClickClose = isClickClose.IsChecked.Value;
            cfgBigScreenBll.update(m);

            // No DialogResult is set, so a caller using ShowDialog gets false even after a save.
            this.Close();
        }
    }
}
