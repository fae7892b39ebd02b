using System.Windows;
using System.Windows.Controls;

using AForge;
using AForge.Video.DirectShow;

using Model;
using Bll;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditPhotoAreaWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditPhotoAreaWindow : Window
    {
        CfgBll cfgBll = new CfgBll();
        DControlBll dControlBll = new DControlBll();
        private int currPage = 0, pageSize = 10, folderId = 1;
        bool isLastPage = false, isLoading = false;

        private FrameworkElement currElement;
        private DControl currDControl;

        public EditPhotoAreaWindow(manage.Editing editing, FrameworkElement currElement)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen; // 设置窗体居中

            this.currElement = currElement;
            // The element's Tag must hold a DControl, or this cast throws.
            this.currDControl = (DControl)currElement.Tag;

            init(this.currDControl);
        }

        private void init(DControl ctl)
        {
            // The handler is attached only after the first fill, so selecting the saved camera
            // here does not trigger a second resolution load.
            initCamera(App.localStorage.cfg.cameraName);
            ComboBoxItem tmpCamera = (ComboBoxItem)this.cameraName.SelectedItem;
            // SelectedItem is null when no video input device is found, and the resolution list
            // then stays empty.
            if (tmpCamera != null)
            {
                string currTmpCamera = tmpCamera.Content.ToString();
                initCamerWH(currTmpCamera, App.localStorage.cfg.cameraWH);
            }
            this.cameraName.SelectionChanged += new SelectionChangedEventHandler(cameraName_SelectiongChanged);
        }

        private void cameraName_SelectiongChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem tmpCamera = (ComboBoxItem)this.cameraName.SelectedItem;
            string currTmpCamera = tmpCamera.Content.ToString();
            initCamerWH(currTmpCamera, App.localStorage.cfg.cameraWH);
        }

        /// <summary>
        /// Fills the list with every DirectShow video input device and selects the one whose name
        /// matches the saved name. If none matches, the first device is selected, and with no
        /// devices nothing is selected.
        /// </summary>
        private void initCamera(string currVal)
        {
            FilterInfoCollection cameraList = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            bool dchk = false;

            foreach (FilterInfo cameraMonikerStr in cameraList)
            {
                ComboBoxItem tmpTiem = new ComboBoxItem();
                tmpTiem.Content = cameraMonikerStr.Name;

                if (currVal == cameraMonikerStr.Name)
                {
                    tmpTiem.IsSelected = true;
                    dchk = true;
                }

                cameraName.Items.Add(tmpTiem);
            }

            if (!dchk && cameraList.Count > 0)
            {
                ComboBoxItem tmpCombo = (ComboBoxItem)cameraName.Items[0];
                tmpCombo.IsSelected = true;
            }
        }

        /// <summary>
        /// Rebuilds the resolution list for the named camera. Items are written as "width*height",
        /// for example 1280*720, which is the form compared against the saved cfg.cameraWH. If no
        /// entry matches, the first capability is selected.
        /// </summary>
        private void initCamerWH(string currCameraName, string currVal)
        {
            bool dchk = false;
            // Cleared first so switching cameras does not keep the previous camera's resolutions.
            cameraWH.Items.Clear();

            foreach(FilterInfo cameraMoniker in new FilterInfoCollection(FilterCategory.VideoInputDevice))
            {
                if(currCameraName == cameraMoniker.Name)
                {
                    VideoCaptureDevice videoSource = new VideoCaptureDevice(cameraMoniker.MonikerString);

                    foreach (VideoCapabilities VideoSource in videoSource.VideoCapabilities)
                    {
                        ComboBoxItem tmpCameraWH = new ComboBoxItem();
                        tmpCameraWH.Content = VideoSource.FrameSize.Width.ToString() + "*" + VideoSource.FrameSize.Height.ToString();

                        if(currVal == VideoSource.FrameSize.Width.ToString() + "*" + VideoSource.FrameSize.Height.ToString())
                        {
                            tmpCameraWH.IsSelected = true;
                            dchk = true;
                        }

                       cameraWH.Items.Add(tmpCameraWH);
                    }

                    if(!dchk && videoSource.VideoCapabilities.Length > 0)
                    {
                        ComboBoxItem tmpComboWH = (ComboBoxItem)cameraWH.Items[0];
                        tmpComboWH.IsSelected = true;
                    }
                }
            }
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            ComboBoxItem tmpCamera = (ComboBoxItem)this.cameraName.SelectedItem;
            // An empty string is stored when nothing is selected, for example when no camera is
            // attached.
            string cameraNameVal = "";

            if (tmpCamera != null)
            {
                cameraNameVal = tmpCamera.Content.ToString();
            }

            ComboBoxItem tmpCameraWH = (ComboBoxItem)this.cameraWH.SelectedItem;
            string cameraWHVal = "";

            if (tmpCameraWH != null)
            {
                cameraWHVal = tmpCameraWH.Content.ToString();
            }

            // The settings live in the record with id 1.
            Cfg newCfg = cfgBll.get(1);

            newCfg.cameraName = cameraNameVal;
            newCfg.cameraWH = cameraWHVal;

            cfgBll.update(newCfg);
            // The in-memory copy is replaced as well, so the rest of the app uses the new camera
            // without reloading the settings.
            App.localStorage.cfg = newCfg;

            this.Close();
        }
    }
}
