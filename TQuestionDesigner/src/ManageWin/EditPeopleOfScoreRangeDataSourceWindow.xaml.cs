/*
 * Edits a control's data source and score range. An exam combo chooses dataSourcePageId, and two
 * text boxes give the start and end scores. Submit rejects a reversed range, saves the three
 * values on a reloaded copy of the record and puts that copy back on the element's Tag. With no
 * Closed handler, closing any other way leaves the element untouched.
 */
using Bll;
using Common;
using Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// 编辑数据源
    /// </summary>
    public partial class EditPeopleOfScoreRangeDataSourceWindow : Window
    {
        private readonly DPageBll dPageBll = new DPageBll();
        private readonly DControlBll dControlBll = new DControlBll();
        private readonly ResultsBll resultsBll = new ResultsBll();
        CListTemplateBll cListTemplateBll = new CListTemplateBll();
        StorageImageBll storageImageBll = new StorageImageBll();
        ExamBll examBll = new ExamBll();
        private readonly FrameworkElement currElement;
        private DControl currDControl;
        public EditPeopleOfScoreRangeDataSourceWindow(Common.Transitions.TransitionPresenter mainFrame, FrameworkElement currElement)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;//设置窗口居中显示
            this.currElement = currElement;
            // The element's Tag must hold a DControl; loadPageData reads it to prefill the combo
            // and the scores.
            this.currDControl = (DControl)currElement.Tag;
            loadPageData();

        }
        /// <summary>
        /// 加载页面数据
        /// </summary>
        private void loadPageData()
        {
            initComboBox(this.dataSourcePageId, currDControl.dataSourcePageId);
            this.startScore.Text = this.currDControl.startScore.ToString();
            this.endScore.Text = this.currDControl.endScore.ToString();
        }
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Stays 0 when nothing is selected or the placeholder item is chosen.
            int dataSourcePageId = 0;
            ComboBoxItem item = (ComboBoxItem)this.dataSourcePageId.SelectedItem;
            if (item != null)
            {
                if (item.Tag != null)
                {
                    dataSourcePageId = Convert.ToInt32(item.Tag);
                }
            }

            int startScore = DataUtil.ToInt(this.startScore.Text);
            int endScore = DataUtil.ToInt(this.endScore.Text);

            // Equal scores pass, for example 60 to 60. A range of 80 to 60 shows the message and
            // keeps the window open without saving.
            if (startScore > endScore)
            {
                MessageBox.Show("开始分不能大于结束分");
                return;
            }

            DControl dControl = dControlBll.get(currDControl.id);
            dControl.dataSourcePageId = dataSourcePageId;
            dControl.startScore = startScore;
            dControl.endScore = endScore;
            dControlBll.update(dControl);
            this.currDControl = dControl;
            // Setting the Tag here is the only way the element receives the new values, since this
            // window has no Closed handler.
            currElement.Tag = currDControl;
            this.Close();
            return;

        }
        //初始化考试列表
        private void initComboBox(ComboBox comboBox, int currVal)
        {

            ComboBoxItem item = new ComboBoxItem();
            item.Content = "-- 请选择 --";
            item.Tag = 0;
            item.IsSelected = true;
            comboBox.Items.Add(item);
            List<Exam> examList = examBll.findAll();
            foreach (Exam exam in examList)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = exam.name;
                comboBoxItem.Tag = exam.id;
                if (currVal == exam.id)
                {
                    comboBoxItem.IsSelected = true;
                }
                comboBox.Items.Add(comboBoxItem);
            }
        }
    }
}
