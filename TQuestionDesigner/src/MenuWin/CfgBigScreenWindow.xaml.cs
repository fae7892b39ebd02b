/*
 * Edits the big-screen settings record with id 1. The constructor loads that record into two combo
 * boxes and three check boxes. The submit handler reads the record again, overwrites those five
 * fields from the controls, saves it through CfgBigScreenBll and closes the window. No
 * DialogResult is set, so a caller that opens this window with ShowDialog gets false back.
 */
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
            // Id 1 is hard-coded here and in the submit handler, so loading and saving both use
            // that one record.
            CfgBigScreen cfgBigScreen = cfgBigScreenBll.get(1);
            Common.util.ComboBoxUtil.initComboBox(dialogPosition, cfgBigScreen.dialogPosition);
            Common.util.ComboBoxUtil.initComboBox(dialogCloseBtnPosition, cfgBigScreen.dialogCloseBtnPosition);
            isOneMoreDialog.IsChecked = cfgBigScreen.isOneMoreDialog;
            isHideDialogShadowLayer.IsChecked = cfgBigScreen.isHideDialogShadowLayer;
            isClickClose.IsChecked = cfgBigScreen.isClickClose;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e) {
            int dialogPositionValue = Common.util.ComboBoxUtil.getIntValue(dialogPosition);
            int dialogCloseBtnPositionValue = Common.util.ComboBoxUtil.getIntValue(dialogCloseBtnPosition);

            // The record is fetched again instead of kept from loading, so any fields this form
            // does not show keep whatever values get returned when update runs.
            CfgBigScreen cfgBigScreen = cfgBigScreenBll.get(1);
            cfgBigScreen.dialogPosition = dialogPositionValue;
            cfgBigScreen.dialogCloseBtnPosition = dialogCloseBtnPositionValue;
            cfgBigScreen.isOneMoreDialog = isOneMoreDialog.IsChecked.Value;
            cfgBigScreen.isHideDialogShadowLayer = isHideDialogShadowLayer.IsChecked.Value;
            cfgBigScreen.isClickClose = isClickClose.IsChecked.Value;
            cfgBigScreenBll.update(cfgBigScreen);

            this.Close();
        }
    }
}
