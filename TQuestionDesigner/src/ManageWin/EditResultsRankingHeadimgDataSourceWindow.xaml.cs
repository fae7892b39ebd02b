/*
 * Chooses which exam feeds a results-ranking head-image element and the rank it starts from. The
 * combo box shows a placeholder plus all exams, with the stored dataSourcePageId preselected.
 * Submit reloads the record by id, writes the chosen exam id and fromRanking, saves it and puts
 * the saved record back into the element's Tag before closing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Model;
using Bll;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditResultsRankingHeadimgDataSourceWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditResultsRankingHeadimgDataSourceWindow : Window
    {
        DPageBll dPageBll = new DPageBll();
        DControlBll dControlBll = new DControlBll();
        ResultsBll resultsBll = new ResultsBll();
        CListTemplateBll cListTemplateBll = new CListTemplateBll();
        StorageImageBll storageImageBll = new StorageImageBll();
        ExamBll examBll = new ExamBll();

        private readonly FrameworkElement currElement;
        /// <summary>
        /// Replaced by the saved record on submit.
        /// </summary>
        private DControl currDControl;

        public EditResultsRankingHeadimgDataSourceWindow(Common.Transitions.TransitionPresenter mainFrame, FrameworkElement currElement)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen; // 设置窗体居中

            this.currElement = currElement;
            this.currDControl = (DControl)currElement.Tag;
            loadPageData();
        }

        private void loadPageData()
        {
            initComboBox(this.dataSourcePageId, currDControl.dataSourcePageId);
            this.fromRanking.Text = currDControl.fromRanking.ToString();
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // 0, the placeholder's Tag, is saved when nothing is selected or the placeholder is
            // chosen.
            int dataSourcePageId = 0;
            ComboBoxItem selectedItem = (ComboBoxItem)this.dataSourcePageId.SelectedItem;

            if (selectedItem != null)
            {
                if (selectedItem.Tag != null)
                {
                    dataSourcePageId = Convert.ToInt32(selectedItem.Tag);
                }
            }

            // The text goes to DataUtil.ToInt without an isInt check or message beforehand.
            int fromRanking = Common.DataUtil.ToInt(this.fromRanking.Text);

            // Only dataSourcePageId and fromRanking change; reloading first keeps the other stored
            // fields.
            DControl dControl = dControlBll.get(currDControl.id);
            dControl.dataSourcePageId = dataSourcePageId;
            dControl.fromRanking = fromRanking;
            dControlBll.update(dControl);
            this.currDControl = dControl;
            // Only the Tag is refreshed; no method is called on the element itself.
            this.currElement.Tag = this.currDControl;

            this.Close();
        }

        private void initComboBox(ComboBox comboBox, int currVal)
        {
            // The placeholder is selected first and is replaced by an exam whose id equals
            // currVal. A stored 0, or an id with no matching exam, keeps the placeholder.
            ComboBoxItem selectItem = new ComboBoxItem();
            selectItem.Content = "-- 请选择 --";
            selectItem.Tag = 0;
            selectItem.IsSelected = true;
            comboBox.Items.Add(selectItem);

            List<Exam> exams = this.examBll.findAll();

            foreach (Exam exam in exams)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = exam.name;
                item.Tag = exam.id;

                if (currVal == exam.id)
                {
                    item.IsSelected = true;
                }

                comboBox.Items.Add(item);
            }
        }
    }
}
