/*
 * Lists the message-translation configuration records in a data grid and refreshes the list after
 * a record is inserted, edited or deleted. The constructor loads the records once. The insert and
 * edit handlers open a modal dialog and reload the list only when it returns true. Delete reloads
 * only when the business layer returns 1. Edit and delete take the record id from the clicked
 * button's Tag, so each row's button must carry it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Bll;
using Model;

namespace TQuestionDesigner.MenuWin
{
    public partial class CfgMessageTranslateWindow
    {
        private Bll.CfgMessageTranslateBll cfgMessageTranslateBll = new Bll.CfgMessageTranslateBll();
        private List<CfgMessageTranslate> list = null;

        public CfgMessageTranslateWindow()
        {
            InitializeComponent();
            loadPageData();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            this.Insert_Button.Click += Insert_Button_Click;
        }

        private void loadPageData()
        {
            refreshList();
        }

        private void Insert_Button_Click(object sender, RoutedEventArgs e)
        {
            InsertCfgMessageTranslateWindow win = new InsertCfgMessageTranslateWindow();
            bool? isRefresh = win.ShowDialog();
            if (isRefresh.Value) refreshList();
        }

        private void refreshList()
        {
            this.list = this.cfgMessageTranslateBll.findAll();
            this.dataGrid.DataContext = this.list;
        }

        private void Edit_Button_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            int id = Convert.ToInt32(btn.Tag);
            EditCfgMessageTranslateWindow win = new EditCfgMessageTranslateWindow(id);
            Boolean? isRefresh = win.ShowDialog();
            if (isRefresh.Value) refreshList();
        }

        private void Delete_Button_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            int id = Convert.ToInt32(btn.Tag);

            int result = cfgMessageTranslateBll.delete(id);
            // Any other return value leaves the grid showing the previous list.
            if (result == 1) refreshList();
        }
    }
}
