/*
 * Pages through the results for one exam, ten per page, in a grid with previous, next and
 * go-to-page controls. Each button's Tag doubles as its enabled flag: setBtnGray stores "0", and
 * the click handlers return at once on "0". currPage starts at 0, so the first load runs the
 * next-page handler to reach page 1. The handlers reload the grid from ResultsBll each time and
 * convert each row's start timestamp to display text.
 */
using Bll;
using Common;
using Common.util;
using Model;
using Model.dto;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TQuestionDesigner.util;

namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// ResultsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ResultsWindow : Window
    {
        int examId = 0;
        readonly SolidColorBrush grayBtnBg = new SolidColorBrush((Color) ColorConverter.ConvertFromString("#fafafa"));
        readonly SolidColorBrush grayBtnFont = new SolidColorBrush((Color) ColorConverter.ConvertFromString("#cccccc"));
        readonly SolidColorBrush activeBtnBg = new SolidColorBrush((Color) ColorConverter.ConvertFromString("#dddddd"));

        UserBll userBll = new UserBll();
        private readonly ResultsBll resultsBll = new ResultsBll();
        /// <summary>
        /// 0 means no page is shown yet; the first NextPageClick raises it to 1.
        /// </summary>
        private int currPage = 0;
        private readonly int pageSize = 10;
        /// <summary>
        /// Taken from ResultsBll once per loadPageData; moving between pages does not recompute it.
        /// </summary>
        int pageCount = 1;

        public ResultsWindow(int examId)
        {
            this.examId = examId;
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData();
        }

        private void loadPageData()
        {
            this.pageCount = resultsBll.getPageCount(pageSize, this.examId);
            pageCountLabel.Content = this.pageCount;

            // Reuses the next-page handler to show page 1; this relies on nextPageBtn's Tag not
            // being "0" at that moment.
            NextPageClick(null, null);
        }

        /// <summary>
        /// Jumps to the typed page. Blank or non-integer input is ignored, and values below 1
        /// become 1. A page above pageCount is not clamped: with 3 pages, typing 5 greys next,
        /// loads nothing, shows an empty grid and labels the page 5.
        /// </summary>
        private void toWhichPageClick(object sender, RoutedEventArgs e)
        {
            var pageText = toWhichPage.Text;
            if (String.IsNullOrWhiteSpace(pageText))
                return;
            if (!DataUtil.isInt(pageText))
                return;

            this.currPage = int.Parse(pageText);
            if (this.currPage < 1) {
                this.currPage = 1;
            }
            if (this.currPage == 1) {
                setBtnGray(prevPageBtn);
            } else {
                setBtnActive(prevPageBtn);
            }
            if (this.currPage < this.pageCount) {
                setBtnActive(nextPageBtn);
            } else {
                setBtnGray(nextPageBtn);
            }

            var list = new System.Collections.Generic.List<ResultsDto>();
            if (this.currPage <= this.pageCount) {
                list = this.resultsBll.getNextPage(this.currPage, pageSize, this.examId);
            }
            foreach (var item in list) {
                item.startTimeStr = DateUtil.timestamp2date(item.startTime, "yyyy-MM-dd HH:mm");
            }
            this.dataGrid.ItemsSource = list;
            this.currPageLabel.Content = this.currPage;
        }
        private void PrevPageClick(object sender, RoutedEventArgs e)
        {
            // A grey button has Tag "0", so the click does nothing; on page 1 the previous button
            // is grey.
            if (this.prevPageBtn.Tag.ToString() == "0") return;
          
            this.currPage--;
            if (this.currPage < 1) {
                this.currPage = 1;
            }
            if (this.currPage == 1) {
                setBtnGray(this.prevPageBtn);
            } else {
                setBtnActive(this.prevPageBtn);
            }
            if (this.currPage < this.pageCount) {
                setBtnActive(this.nextPageBtn);
            } else {
                setBtnGray(this.nextPageBtn);
            }

            var list = new System.Collections.Generic.List<ResultsDto>();
            if (this.currPage <= this.pageCount) {
                list = this.resultsBll.getNextPage(this.currPage, pageSize, this.examId);
            }
            foreach (var item in list) {
                item.startTimeStr = DateUtil.timestamp2date(item.startTime, "yyyy-MM-dd HH:mm");
            }
            this.dataGrid.ItemsSource = list;
            this.currPageLabel.Content = this.currPage;
        }

        private void NextPageClick(object sender, RoutedEventArgs e)
        {
            if (this.nextPageBtn.Tag.ToString() == "0") return;

            this.currPage++;
            // Greyed when the new page is the last one or beyond it. With no results pageCount is
            // 0, so page 1 greys next and the list stays empty.
            if (this.currPage >= this.pageCount) {
                 setBtnGray(this.nextPageBtn);
            } else {
                 setBtnActive(this.nextPageBtn);
            }
            if (this.currPage > 1) {
                setBtnActive(this.prevPageBtn);
            } else {
                setBtnGray(this.prevPageBtn);
            }

            var list = new System.Collections.Generic.List<ResultsDto>();
            if (this.currPage <= this.pageCount) {
                list = this.resultsBll.getNextPage(this.currPage, pageSize, this.examId);
            }
            foreach (var item in list) {
                item.startTimeStr = DateUtil.timestamp2date(item.startTime, "yyyy-MM-dd HH:mm");
            }
            this.dataGrid.ItemsSource = list;
            this.currPageLabel.Content = this.currPage;
        }

        /// <summary>
        /// Greying is more than a look: Tag "0" is what the page handlers test to ignore clicks.
        /// </summary>
        void setBtnGray(Button btn)
        {
            btn.Background = grayBtnBg;
            btn.Foreground = grayBtnFont;
            btn.BorderBrush = grayBtnFont;
            btn.Tag = "0";
        }

        void setBtnActive(Button btn)
        {
            btn.Background = activeBtnBg;
            btn.Foreground = Brushes.Black;
            btn.BorderBrush = Brushes.Gray;
            btn.Tag = "1";
        }

        /// <summary>
        /// The row's result id comes from the button Tag; the detail dialog's result is ignored
        /// since nothing here changes.
        /// </summary>
        private void Edit_Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button) sender;
            var id = Convert.ToInt32(btn.Tag);

            var win = new ResultsDetailWindow(id);
            win.ShowDialog();
        }

        /// <summary>
        /// Only a true result from the delete dialog triggers a reload of the current page.
        /// </summary>
        private void Delete_Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button) sender;
            var id = Convert.ToInt32(btn.Tag);

            var win = new DeleteUserWindow(id);
            var isRefresh = win.ShowDialog().Value;
            if (isRefresh) {
                refreshList();
            }
        }

        /// <summary>
        /// Reloads only the current page's rows; pageCount, the page label and the button states
        /// keep their earlier values.
        /// </summary>
        private void refreshList()
        {
            var list = new System.Collections.Generic.List<ResultsDto>();
            if (this.currPage <= this.pageCount) {
                list = this.resultsBll.getNextPage(this.currPage, pageSize, this.examId);
            }
            foreach (var item in list) {
                item.startTimeStr = DateUtil.timestamp2date(item.startTime, "yyyy-MM-dd HH:mm");
            }
            this.dataGrid.ItemsSource = list;
        }
    }
}
