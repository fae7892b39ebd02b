/*
 * A WPF dialog edits the layout of one placed button, whose DControl record travels in the
 * element's Tag. The constructor takes that record and loadPageData fills the form, including the
 * stored image's file name and folder in the url label. Submit_Button_Click checks the numeric
 * fields in a fixed order and reports only the first failure. Once all pass, it reloads the record
 * by id, saves the new values through DControlBll, copies them onto the Button, asks Editing to
 * refresh its border, and closes.
 */
using Bll;
using Common;
using Common.util;
using Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TQuestionDesigner.manage;

namespace TQuestionDesigner.ManageWin {
	/// <summary>
	/// EditUserHeadimgAttrWindow.xaml 的交互逻辑
	/// </summary>
	public partial class EditUserHeadimgAttrWindow : Window {
		DControl currDControl = null;
		FrameworkElement currElement;
		DControlBll dControlBll = new DControlBll();
		StorageImageBll storageImageBll = new StorageImageBll();
		Editing editing;
		public EditUserHeadimgAttrWindow(Editing editing, FrameworkElement currElement) {
			this.InitializeComponent();
			this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			this.editing = editing;
			this.currElement = currElement;
			// The element must carry its DControl in Tag; Submit writes the updated record back
			// into Tag so later readers see the new values.
			this.currDControl = (DControl)currElement.Tag;
			loadPageData(this.currDControl);
		}

		private void loadPageData(DControl ctl) {
			StorageImage storageImage = storageImageBll.get(ctl.storageId);
			string projectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
			// storageImage may be null, so the path becomes just the project path and falls back
			// to the default image when nothing exists there.
			string path = FileUtil.notExistsShowDefault(projectPath + storageImage?.url, System.AppDomain.CurrentDomain.BaseDirectory+ Common.Data.Params.ImageNotExists);
			string fileName = FileUtil.getFilename(path);
			string dir = FileUtil.getDirectory(path);
			this.url.Content = fileName;
			// Tag holds only the folder, so the click handler passes the directory, not the image
			// file, to FileUtil.openFile.
			this.url.Tag = dir;
			this.width.Text = ctl.width.ToString();
			this.height.Text = ctl.height.ToString();
			this.left.Text = ctl.left.ToString();
			this.top.Text = ctl.top.ToString();
			this.opacity.Text = ctl.opacity.ToString();
			this.idx.Content = ctl.idx.ToString();
			this.radius.Text = ctl.radius.ToString();
			// When no image record exists, both sizes are null and the label reads just "*".
			this.actualWidthHeight.Content = storageImage?.actualWidth + "*" + storageImage?.actualHeight;
			//添加图片路径点击事件
			this.url.PreviewMouseLeftButtonUp += url_PreviewMouseLeftButtonUp;
			this.userId.Text  = ctl.userId.ToString();
		}
		/// <summary>
		/// Reads the folder stored in the clicked label's Tag; a null Tag passes null to
		/// FileUtil.openFile.
		/// </summary>
		void url_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
			Label label   = (Label)sender;
			String dir    = label.Tag?.ToString();
			FileUtil.openFile(dir);
		}
		private void Submit_Button_Click(object sender, RoutedEventArgs e) {
			//校验
			if (string.IsNullOrWhiteSpace(width.Text)) {
				MessageBox.Show("请填写宽度；");
			} else if (!DataUtil.isInt(width.Text.ToString())) {
				MessageBox.Show("宽度必须是整数；");
			} else if (string.IsNullOrWhiteSpace(height.Text.ToString())) {
				MessageBox.Show("请填写高度；");
			} else if (!DataUtil.isInt(height.Text.ToString())) {
				MessageBox.Show("高度必须是整数；");
			} else if (string.IsNullOrWhiteSpace(left.Text.ToString())) {
				MessageBox.Show("请填写左边距；");
			} else if (!DataUtil.isInt(left.Text.ToString())) {
				MessageBox.Show("左边距请填写整数；");
			} else if (string.IsNullOrWhiteSpace(top.Text.ToString())) {
				MessageBox.Show("请填写上边距；");
			} else if (!DataUtil.isInt(top.Text.ToString())) {
				MessageBox.Show("上边距请填写整数；");
			} else if (string.IsNullOrWhiteSpace(opacity.Text.ToString())) {
				MessageBox.Show("请填写透明度；");
			} else if (!DataUtil.isInt(opacity.Text.ToString())) {
				MessageBox.Show("透明度请填写整数；");
			} else {
				int relOpacity = Convert.ToInt32(opacity.Text.ToString());
				// Opacity is kept as a whole percentage and divided by 100 when applied, so 75
				// becomes 0.75.
				if (relOpacity < 0 || relOpacity > 100) {
					MessageBox.Show("透明度为0-100内的整数；");
				} else {
					if (string.IsNullOrWhiteSpace(radius.Text)) {
						MessageBox.Show("请填写圆角；");
					} else if (!DataUtil.isInt(radius.Text.ToString())) {
						MessageBox.Show("圆角必须是整数；");
					} else {
						// userId is outside the validation chain; whatever DataUtil.ToInt returns
						// is clamped so a negative value is stored as 0.
						int uid       = DataUtil.ToInt(userId.Text);
						if (uid < 0)uid = 0;
						// Reloading by id means fields not on this form, such as clip and
						// storageId, keep their stored values.
						DControl ctl      = dControlBll.get(currDControl.id);
						ctl.width         = int.Parse(width.Text);
						ctl.height        = int.Parse(height.Text);
						ctl.left          = int.Parse(left.Text);
						ctl.top           = int.Parse(top.Text);
						ctl.opacity       = int.Parse(opacity.Text);
						ctl.radius        = int.Parse(radius.Text);
						ctl.userId        = uid;
						dControlBll.update(ctl);
						//ui变更
						this.currDControl = ctl;
						currElement.Tag = this.currDControl;
						// The cast requires the edited element to be a Button; any other element
						// type throws here.
						Button btn    = (Button)currElement;
						btn.Width           = currDControl.width;
						btn.Height          = currDControl.height;
						// Only the left and top offsets are set, and the right and bottom offsets
						// are zero.
						btn.Margin          = new Thickness(currDControl.left, currDControl.top, 0, 0);
						btn.Opacity         = currDControl.opacity / 100.0;
						// A stored clip geometry takes precedence, so radius only shapes the
						// button when clip is blank; for example, a 200x100 button with radius 10
						// is clipped to a rectangle with corner radii 10.
						if (!string.IsNullOrWhiteSpace(currDControl.clip)) {
							btn.Clip        = GeometryUtil.string2Geometry(currDControl.clip);
						} else {
							//添加圆角
							if (currDControl.radius > 0) {
								btn.Clip    = new RectangleGeometry(new Rect(0, 0, currDControl.width, currDControl.height), currDControl.radius, currDControl.radius);
							} else {
								btn.Clip    = null;
							}
						}
						//设置为编辑态
						this.editing.updateEditingBorder(currDControl);
						Close();
					}
				}
			}
		}
	}
}
