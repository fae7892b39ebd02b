/*
 * Edit form for a stored serial-port configuration. The constructor fetches the record by id and
 * fills the text boxes, combo boxes and check box from it. The submit handler reads them back,
 * replaces unusable numbers with defaults, writes them onto the same object and saves it with
 * update. The record is fetched before InitializeComponent but is only read afterwards, in
 * loadPageData.
 */
using Common;
using Bll;
using Common.util;
using Model;
using System;
using System.Windows;
using System.Windows.Controls;

namespace TQuestionDesigner.MenuWin {
	/// <summary>
	/// EditCfgSerialPortWindow.xaml 的交互逻辑
	/// </summary>
	public partial class EditCfgSerialPortWindow: Window {
		private readonly CfgSerialPortBll cfgSerialPortBll=new CfgSerialPortBll();

		private CfgSerialPort currCfgSerialPort=null;

		public EditCfgSerialPortWindow(int id) {
			currCfgSerialPort=cfgSerialPortBll.get(id);

			InitializeComponent();

			this.WindowStartupLocation=WindowStartupLocation.CenterScreen;

			loadPageData();
		}

		private void loadPageData() {
			name.Text=currCfgSerialPort.name;
			baudRate.Text=currCfgSerialPort.baudRate+"";
			FontUtil.loadComboBox(parity,currCfgSerialPort.parity);
			FontUtil.loadComboBox(dataBit,currCfgSerialPort.dataBit);
			FontUtil.loadComboBox(stopBits,currCfgSerialPort.stopBits);
			isHex.IsChecked=currCfgSerialPort.isHex;
			receiveBitsPerTimes.Text=currCfgSerialPort.receiveBitsPerTimes+"";
		}

		private void Submit_Button_Click(object sender, RoutedEventArgs e) {
			if(String.IsNullOrWhiteSpace(name.Text)==true) {
				MessageBox.Show("请填写串口名称；");
				return;
			}

			int baudRateInt=DataUtil.ToInt(baudRate.Text);
			// A non-positive parse result, for example an entry of 0 or -1, falls back to 9600
			// baud; dataBit below falls back to 8 the same way.
			if(baudRateInt<=0) {
				baudRateInt=9600;
			}

			int dataBitInt=DataUtil.ToInt(dataBit.Text);
			if(dataBitInt<=0) {
				dataBitInt=8;
			}

			int parityInt=FontUtil.getFontTextAlignmentOfComboBox(parity);

			int stopBitsInt=FontUtil.getFontTextAlignmentOfComboBox(stopBits);

			int receiveBitsPerTimesInt=DataUtil.ToInt(receiveBitsPerTimes.Text);
			// Negative counts are clamped to 0, so -3 is stored as 0.
			if(receiveBitsPerTimesInt<=0) {
				receiveBitsPerTimesInt=0;
			}

			currCfgSerialPort.name=name.Text;
			currCfgSerialPort.baudRate=baudRateInt;
			currCfgSerialPort.dataBit=dataBitInt;
			currCfgSerialPort.parity=parityInt;
			currCfgSerialPort.stopBits=stopBitsInt;
			currCfgSerialPort.isHex=(bool)isHex.IsChecked;

			currCfgSerialPort.receiveBitsPerTimes=receiveBitsPerTimesInt;

			// The fields were changed on the object loaded in the constructor, so update saves
			// that same record.
			cfgSerialPortBll.update(currCfgSerialPort);

			DialogResult=true;
			Close();
		}
	}
}
