using Bll;
using Model;
using System.Windows;
using System.Windows.Controls;
using TQuestionDesigner.util;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// The page an element's event opens, one row per screen, kept in DControlEvent.
    /// </summary>
    public partial class EditLinkToWindow : Window
    {
        private readonly DControl currDControl;
        private readonly int relatedParam;
        private readonly int endScore;

        /// <summary>
        /// relatedParam and endScore pick the event among the element's events: EditTimerTaskWindow
        /// passes relatedParam 0 for its link and 1 for its link when pressed.
        /// </summary>
        public EditLinkToWindow(DControl dControl, int relatedParam, int endScore)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            currDControl = dControl;
            this.relatedParam = relatedParam;
            this.endScore = endScore;
            loadScreenList(screenList, currDControl.id, relatedParam, endScore);
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            saveScreenList(screenList, currDControl.id, relatedParam, endScore);
            DialogResult = true;
        }

        /// <summary>
        /// One row per screen: its name, the page the event opens there and whether it opens as a
        /// dialog. The row's Tag holds the screen's event, or null when there is none yet.
        /// </summary>
        internal static void loadScreenList(StackPanel screenList, int dControlId, int relatedParam, int endScore)
        {
            DControlEventBll dControlEventBll = new DControlEventBll();
            foreach (ScreenCfg sc in new ScreenCfgBll().findAll())
            {
                DControlEvent dce = dControlEventBll.getByScreenCfgIdRelatedParam(dControlId, sc.id, relatedParam, endScore);
                ComboBox linkToPageId = new ComboBox { Width = 250, Tag = sc.id, VerticalContentAlignment = VerticalAlignment.Center };
                // Tag 0 is "no page".
                linkToPageId.Items.Add(new ComboBoxItem { Content = "-- 请选择 --", Tag = 0, IsSelected = true });
                addPages(linkToPageId, 0, "", dce == null ? 0 : dce.linkToPageId);
                CheckBox isDialogLink = new CheckBox { Content = "弹窗", IsChecked = dce != null && dce.isDialogLink, Margin = new Thickness(10, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
                StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 5, 0, 5), Tag = dce };
                row.Children.Add(new Label { Content = sc.diyName, Width = 100 });
                row.Children.Add(linkToPageId);
                row.Children.Add(isDialogLink);
                screenList.Children.Add(row);
            }
        }

        /// <summary>
        /// The pages under parentId and their children, indented by level.
        /// </summary>
        private static void addPages(ComboBox comboBox, int parentId, string indent, int currVal)
        {
            foreach (DPage dPage in PageUtil.getChildren(parentId))
            {
                comboBox.Items.Add(new ComboBoxItem { Content = indent + dPage.name, Tag = dPage.id, IsSelected = dPage.id == currVal });
                addPages(comboBox, dPage.id, indent + "　", currVal);
            }
        }

        /// <summary>
        /// Saves every row into its screen's event, inserting the event when the element has none
        /// there; true when a row links to a page.
        /// </summary>
        internal static bool saveScreenList(StackPanel screenList, int dControlId, int relatedParam, int endScore)
        {
            DControlEventBll dControlEventBll = new DControlEventBll();
            bool isLink = false;
            foreach (StackPanel row in screenList.Children)
            {
                ComboBox linkToPageId = (ComboBox)row.Children[1];
                CheckBox isDialogLink = (CheckBox)row.Children[2];
                DControlEvent dce = (DControlEvent)row.Tag;
                if (dce == null)
                {
                    dce = new DControlEvent { dControlId = dControlId, screenCfgId = (int)linkToPageId.Tag, relatedParam = relatedParam, endScore = endScore };
                }
                dce.linkToPageId = (int)((ComboBoxItem)linkToPageId.SelectedItem).Tag;
                dce.isDialogLink = isDialogLink.IsChecked.Value;
                if (dce.id > 0)
                {
                    dControlEventBll.update(dce);
                }
                else
                {
                    row.Tag = dControlEventBll.insert(dce);
                }
                isLink = isLink || dce.linkToPageId > 0;
            }
            return isLink;
        }
    }
}
