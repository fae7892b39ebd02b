/*
 * Lets the user choose which project a goto-project button links to. The constructor takes the
 * element whose Tag holds a DControl, fills the combo box with every project (id as Tag, name as
 * Content) and preselects the stored gotoProjectId through ComboBoxUtil. Submit reloads the record
 * by id, stores the selected id, or 0 when nothing is selected, saves it, puts the saved record
 * back into the element's Tag and closes.
 */
using Bll;
using Common.Transitions;
using Model;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditGotoProjectButtonLinkToWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditGotoProjectButtonLinkToWindow : Window
    {
        readonly DPageBll dPageBll = new DPageBll();
        readonly DControlBll dControlBll = new DControlBll();

        FrameworkElement currElement = null;
        DControl currDControl = null;

        MyprojectBll myprojectBll = new MyprojectBll();

        public EditGotoProjectButtonLinkToWindow(TransitionPresenter mainFrame, FrameworkElement currElement)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.currElement = currElement;
            currDControl = (DControl)currElement.Tag;

            loadPageData();

            // The Click handler is attached in code after the data is loaded.
            Submit_Button.Click += Submit_Button_Click;
        }

        private void loadPageData()
        {
            loadComboBoxData(gotoProjectId);
            Common.util.ComboBoxUtil.initComboBox(gotoProjectId, currDControl.gotoProjectId.ToString());
            
        }

        private void loadComboBoxData(ComboBox gotoProjectId)
        {
            List<Myproject> myprojects = myprojectBll.findAll();

            foreach (Myproject item in myprojects)
            {
                ComboBoxItem _item = new ComboBoxItem();
                _item.Tag = item.id;
                _item.Content = item.name;
                gotoProjectId.Items.Add(_item);
            }
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            var targetGotoProjectId = 0;
            var selectedItem = (ComboBoxItem)gotoProjectId.SelectedItem;
            // With no selection, the Tag stays null and 0 is saved.
            var tagVal = selectedItem?.Tag;
            if (null != tagVal)
            {
                // Unboxes the id that loadComboBoxData placed in the Tag.
                targetGotoProjectId = (int)tagVal;
            }
            // Reloads the record by id so that only gotoProjectId changes when it is saved.
            var currDControlEntity = dControlBll.get(this.currDControl.id);
            currDControlEntity.gotoProjectId = targetGotoProjectId;
            dControlBll.update(currDControlEntity);
            currDControl = currDControlEntity;

            currElement.Tag = currDControl;
            Close();
        }
    }
}
