/*
 * Lets the user link a page to an exam. The combo lists a placeholder with id 0 followed by every
 * exam from ExamBll and preselects the page's current exam. Submit saves the chosen id on a
 * freshly loaded copy of the page.
 */
using Bll;
using Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// 页面考试编辑框
    /// </summary>
    public partial class EditPageExamWindow : Window
    {
        private readonly DPageBll dPageBll = new DPageBll();
        ExamBll examBll = new ExamBll();
        DPage currDPage = null;
        /// <summary>
        /// 页面考试编辑框构造函数
        /// </summary>
        /// <param name="dPage">当前页面</param>
        public EditPageExamWindow(DPage dPage)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;//设置窗口居中显示
            this.currDPage = dPage;
            loadPageData();
        }

        /// <summary>
        /// 加载页面数据
        /// </summary>
        private void loadPageData()
        {
            //初始化值
            initComboBox(this.examId, currDPage.examId);

        }
        /// <summary>
        /// The placeholder is selected first, and an exam whose id equals currVal takes the
        /// selection later. A page with examId 0, or with an id no exam has, therefore shows the
        /// placeholder.
        /// </summary>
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
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Stays 0 when nothing is selected or the placeholder is chosen, which stores the page
            // with no exam.
            int examId = 0;
            ComboBoxItem item = (ComboBoxItem)this.examId.SelectedItem;
            if (item != null)
            {
                if (item.Tag != null)
                {
                    examId = Convert.ToInt32(item.Tag);
                }
            }
            // Reloads the page by id and changes only examId before saving.
            DPage dPage = dPageBll.get(currDPage.id);
            dPage.examId = examId;
            dPageBll.update(dPage);
            this.currDPage = dPage;
            this.Close();
        }
    }
}
