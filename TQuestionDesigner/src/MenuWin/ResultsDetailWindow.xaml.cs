/*
 * Shows one exam result, read once by id when the window is built, as read-only fields and a
 * photo. The photo path is joined to the current project's folder and falls back to a default
 * image when the file does not exist.
 */
using Bll;
using Common;
using Common.util;
using System;
using System.Windows;
using System.Windows.Controls;
using TQuestionDesigner.util;

namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// ResultsDetailWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ResultsDetailWindow : Window
    {
        private readonly ResultsBll resultsBll = new ResultsBll();
        private int id = 0;

        public ResultsDetailWindow(int id)
        {
            this.id = id;
            InitializeComponent();
            loadPageData();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void loadPageData()
        {
            // Fills every field from the single record; startTime is a timestamp formatted as
            // minutes, and age, score and takeTime are shown with plain ToString.
            var data = this.resultsBll.get(this.id);
            this.realname.Text = data.realname;
            this.sex.Text = data.sex;
            this.age.Text = data.age.ToString();
            this.mobile.Text = data.mobile;
            this.score.Text = data.score.ToString();
            this.startTime.Text = DateUtil.timestamp2date(data.startTime, "yyyy-MM-dd HH:mm");
            this.takeTime.Text = data.takeTime.ToString();
            var projectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            var showimg = Common.FileUtil.notExistsShowDefault(projectPath + data.headimg, System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.HeadimgNotExists);
            // The image is loaded at the Image control's width, so the control's Width must be set
            // before loadPageData runs.
            this.headimg.Source = FileUtil.readImage2(showimg, Convert.ToInt32(this.headimg.Width));
        }
        // 提交
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Closes with a true result; the list window that opens this one does not read the
            // result.
            this.DialogResult = true;
            this.Close();
        }
    }
}
