/*
 * Lists all exams in a grid and opens modal dialogs to add one, or to edit, delete, manage
 * questions for, or view results of the exam on a clicked row. Row buttons carry the exam id in
 * their Tag. After any dialog returns true, the grid is reloaded from examBll.findAll, and a false
 * result leaves the list as it is.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Bll;
using Model;


namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    ///ExamWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ExamWindow : Window
    {
        private readonly ExamBll examBll = new ExamBll();

        public ExamWindow(MainWindow mainWindow)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            loadPageData();

            Insert_Exam_Button.Click += Insert_Exam_Button_Click;
        }

        private void loadPageData()
        {
            refreshList();
        }

        private void Insert_Exam_Button_Click(object sender, RoutedEventArgs e)
        {
            var insertExamWindow = new InsertExamWindow();

            // ShowDialog blocks until the dialog closes; only a true result triggers a reload.
            var result = insertExamWindow.ShowDialog().Value;
            if (result)
            {
                refreshList();
            }
        }

        private void Edit_Exam_Button_Click(object sender, RoutedEventArgs e)
        {
            var senderButton = (Button) sender;
            // The row's exam id is read from the button's Tag, so each row button must have its
            // Tag set to that id.
            var id = Convert.ToInt32(senderButton.Tag);

            var editExamWindow = new EditExamWindow(id);
            var result = editExamWindow.ShowDialog().Value;
            if (result)
            {
                refreshList();
            }
        }

        private void Delete_Exam_Button_Click(object sender, RoutedEventArgs e)
        {
            var senderButton = (Button) sender;
            var id = Convert.ToInt32(senderButton.Tag);

            var deleteExamWindow = new DeleteExamWindow(id);
            var result = deleteExamWindow.ShowDialog().Value;
            if (result)
            {
                refreshList();
            }
        }

        private void refreshList()
        {
            // Replaces the grid's DataContext with a fresh full list, discarding the previous one
            // rather than patching it.
            dataGrid_Exam.DataContext = examBll.findAll();
        }

        private void Question_Button_Click(object sender, RoutedEventArgs e)
        {
            var senderButton = (Button) sender;
            var id = Convert.ToInt32(senderButton.Tag);

            var questionListWindow = new QuestionListWindow(id);
            var result = questionListWindow.ShowDialog().Value;
            if (result)
            {
                refreshList();
            }
        }

        private void Results_Button_Click(object sender, RoutedEventArgs e)
        {
            var senderButton = (Button) sender;
            var id = Convert.ToInt32(senderButton.Tag);

            var resultsWindow = new ResultsWindow(id);
            var result = resultsWindow.ShowDialog().Value;
            if (result)
            {
                refreshList();
            }
        }
    }
}
