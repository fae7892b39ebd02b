/*
 * Chooses which exam feeds a results-ranking element and the range of ranks it shows. The combo
 * box lists a placeholder plus every exam from ExamBll, with the stored dataSourcePageId
 * preselected. Submit saves the chosen exam id and the from and to ranks on the reloaded record.
 * It then updates the element's Tag and passes the record to the ResultsRanking control through
 * updateElementDataSource.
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
    /// EditResultsRankingDataSourceWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditResultsRankingDataSourceWindow : Window
    {
        DPageBll dPageBll = new DPageBll();
        DControlBll dControlBll = new DControlBll();
        CListTemplateBll cListTemplateBll = new CListTemplateBll();
        StorageImageBll storageImageBll = new StorageImageBll();
        ExamBll examBll = new ExamBll();

        private readonly FrameworkElement currElement;
        /// <summary>
        /// Starts as the element's Tag and is replaced by the saved record on submit.
        /// </summary>
        private DControl currDControl;

        public EditResultsRankingDataSourceWindow(Common.Transitions.TransitionPresenter mainFrame, FrameworkElement currElement)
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
            this.toRanking.Text = currDControl.toRanking.ToString();
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Defaults to 0, the placeholder's Tag, so making no selection also stores 0.
            int dataSourcePageId = 0;
            ComboBoxItem selectedItem = (ComboBoxItem)this.dataSourcePageId.SelectedItem;

            if (selectedItem != null)
            {
                if (selectedItem.Tag != null)
                {
                    dataSourcePageId = Convert.ToInt32(selectedItem.Tag);
                }
            }

            // Unlike the attribute windows, these two boxes get no isInt check with a message
            // before conversion.
            int fromRanking = Common.DataUtil.ToInt(this.fromRanking.Text);
            int toRanking = Common.DataUtil.ToInt(this.toRanking.Text);

            DControl dControl = dControlBll.get(currDControl.id);
            dControl.dataSourcePageId = dataSourcePageId;
            dControl.fromRanking = fromRanking;
            dControl.toRanking = toRanking;
            dControlBll.update(dControl);
            this.currDControl = dControl;
            this.currElement.Tag = this.currDControl;

            TQuestionDesigner.control.ResultsRanking resultsRanking = (TQuestionDesigner.control.ResultsRanking)this.currElement;
            // The data-source change is pushed to the control here, after the record has been
            // saved.
            resultsRanking.updateElementDataSource(this.currDControl);

            this.Close();
        }

        private void initComboBox(ComboBox comboBox, int currVal)
        {
            // The placeholder is added first, already selected. A later exam whose id equals
            // currVal takes over the selection, since the combo box holds one selected item. A
            // stored 0, or an id with no matching exam, therefore leaves the placeholder shown.
            // For example, currVal 3 with exams 1, 3 and 5 selects the item for exam 3.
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
                // The exam id is kept in Tag and read back by Submit, while the item text shows
                // the exam name.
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
