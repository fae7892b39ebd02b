/*
 * Lets the user pick a printer and a page orientation and saves them to the printer config record
 * with id 1. The constructor loads that record, inserting a new one with id 1 when none exists. It
 * then lists the local print queues, selecting the saved printer name, and selects the orientation
 * item whose Tag matches. Submit writes both values back through cfgPrinterBll and closes the
 * window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Printing;
using Model;
using Common;
using Bll;
using TQuestionDesigner;

namespace TSignDesigner.MenuWin
{
	/// <summary>
	/// CfgPrinterWindow.xaml 的交互逻辑
	/// </summary>
	public partial class CfgPrinterWindow : Window
	{
		private MainWindow mainWindow;
		private CfgPrinterBll cfgPrinterBll = new CfgPrinterBll();
		private StorageFileBll storageFileBll = new StorageFileBll();

		private CfgPrinter cfgPrinter = null;

		public CfgPrinterWindow(MainWindow mainWindow)
		{
			this.InitializeComponent();
			this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
			this.mainWindow = mainWindow;
			cfgPrinter = cfgPrinterBll.get(1);
			if (cfgPrinter == null) {//如果没有,则新建一个
				CfgPrinter newCfgPrinter = new CfgPrinter();
				newCfgPrinter.id = 1;
				cfgPrinter = cfgPrinterBll.insert(newCfgPrinter);
			}
			//初始化下拉选择
			initPrinterNameCombox(cfgPrinter.printerName);
			initComboBoxIntWithList(pageOrientation, cfgPrinter.pageOrientation);
		}

		private void initPrinterNameCombox(String currPrinterName)
		{
			// Each item keeps only the queue's name string, so each queue, the collection and the
			// server are disposed once read.
			LocalPrintServer server = new LocalPrintServer(); //创建打印服务器  
			PrintQueueCollection printQueuesOnLocalMachine = server.GetPrintQueues(); //获取打印机队列  
			foreach (System.Printing.PrintQueue printQueue in printQueuesOnLocalMachine)
			{
				ComboBoxItem item = new ComboBoxItem();
				item.Content = printQueue.Name;
				if (printQueue.Name == currPrinterName) {
					item.IsSelected = true;
				}
				printerName.Items.Add(item);
				printQueue.Dispose();
			}
			printQueuesOnLocalMachine.Dispose();
			server.Dispose();
		}
		/// <summary>
		/// Selects every item whose Tag converts to currVal; Convert.ToInt32 turns an item with a
		/// null Tag into 0.
		/// </summary>
		private void initComboBoxIntWithList(ComboBox comboBox,int currVal)
		{
			foreach (ComboBoxItem item in comboBox.Items)
			{
				int val = Convert.ToInt32( item.Tag );
				if (val == currVal) {
					item.IsSelected = true;
				}
			}
		}
		private void initComboBoxStringWithList(ComboBox comboBox,string currVal)
		{
			foreach (ComboBoxItem item in comboBox.Items)
			{
				string val = item.Tag.ToString();
				if (val == currVal) {
					item.IsSelected = true;
				}
			}
		}
		private void Submit_Button_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Text is the combo box's displayed text, read instead of the selected item.
			String printerNameStr = printerName.Text;
			ComboBoxItem pageOrientationItem =  (ComboBoxItem)pageOrientation.SelectedItem;
			// When no orientation item is selected, 0 is saved.
			int pageOrientationInt = 0;
			if( pageOrientationItem!=null ){
				pageOrientationInt = Convert.ToInt32( pageOrientationItem.Tag );
			}

			cfgPrinter.printerName = printerNameStr;
			cfgPrinter.pageOrientation = pageOrientationInt;
			cfgPrinterBll.update(cfgPrinter);
			this.Close();
		}
	}
}
