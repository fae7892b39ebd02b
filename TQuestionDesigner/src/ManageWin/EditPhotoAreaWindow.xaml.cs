/*
 * Lets the user pick which video input device and which capture resolution are stored in the
 * shared configuration. Devices are enumerated through AForge DirectShow. init fills the camera
 * list, preselecting the configured name or else the first device. It then fills the resolution
 * list for the selected camera and only afterwards hooks the handler that refills resolutions
 * whenever the camera changes. Submit writes both choices into configuration record 1 and replaces
 * the in-memory App.localStorage.cfg with it.
 */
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
        /// <summary>
        /// cfgBll reads and writes the configuration record on submit.
        /// </summary>
        CfgBll cfgBll = new CfgBll();
        DControlBll dControlBll = new DControlBll();
        private int currPage = 0, pageSize = 10, folderId = 1;
        bool isLastPage = false, isLoading = false;

        /// <summary>
        /// Kept from the constructor; submit here changes only the configuration, not the element
        /// or its record.
        /// </summary>
        private FrameworkElement currElement;
        private DControl currDControl;

        public EditPhotoAreaWindow(manage.Editing editing, FrameworkElement currElement)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen; // 设置窗体居中

            this.currElement = currElement;
            this.currDControl = (DControl)currElement.Tag;

            init(this.currDControl);
        }

        private void init(DControl ctl)
        {
            initCamera(App.localStorage.cfg.cameraName);
            // SelectedItem is null when no video device was found, and the resolution list then
            // stays empty.
            ComboBoxItem cameraItem = (ComboBoxItem)this.cameraName.SelectedItem;
            if (cameraItem != null)
            {
                string currCameraName = cameraItem.Content.ToString();
                initCameraWH(currCameraName, App.localStorage.cfg.cameraWH);
            }
            // The handler is attached after the lists are filled, so preselecting items during
            // setup does not run it.
            this.cameraName.SelectionChanged += new SelectionChangedEventHandler(cameraName_SelectionChanged);
        }

        private void cameraName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cameraItem = (ComboBoxItem)this.cameraName.SelectedItem;
            string currCameraName = cameraItem.Content.ToString();
            // The choice is matched against the saved cameraWH again, so switching back to the
            // configured camera restores its saved resolution.
            initCameraWH(currCameraName, App.localStorage.cfg.cameraWH);
        }

        private void initCamera(string currVal)
        {
            // Reads the video input devices present at this moment; the combo box gets one item
            // per device, labelled by its name.
            FilterInfoCollection cameraList = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            bool isMatched = false;

            foreach (FilterInfo cameraMoniker in cameraList)
            {
                ComboBoxItem cameraItem = new ComboBoxItem();
                cameraItem.Content = cameraMoniker.Name;

                if (currVal == cameraMoniker.Name)
                {
                    cameraItem.IsSelected = true;
                    isMatched = true;
                }

                cameraName.Items.Add(cameraItem);
            }

            // With no name match the first device is chosen; with no devices nothing is selected.
            if (!isMatched && cameraList.Count > 0)
            {
                ComboBoxItem firstItem = (ComboBoxItem)cameraName.Items[0];
                firstItem.IsSelected = true;
            }
        }

        private void initCameraWH(string currCameraName, string currVal)
        {
            bool isMatched = false;
            // The list is cleared first, so changing the camera replaces the resolution list
            // instead of appending to it.
            cameraWH.Items.Clear();

            // Devices are enumerated again and matched by display name, because the combo box
            // holds only names.
            foreach(FilterInfo cameraMoniker in new FilterInfoCollection(FilterCategory.VideoInputDevice))
            {
                if(currCameraName == cameraMoniker.Name)
                {
                    VideoCaptureDevice videoSource = new VideoCaptureDevice(cameraMoniker.MonikerString);

                    foreach (VideoCapabilities capability in videoSource.VideoCapabilities)
                    {
                        ComboBoxItem cameraWHItem = new ComboBoxItem();
                        // Each capability becomes a label of the form width*height; a 1280 by 720
                        // frame size gives "1280*720". The same string form is compared with the
                        // stored value and is what Submit saves.
                        cameraWHItem.Content = capability.FrameSize.Width.ToString() + "*" + capability.FrameSize.Height.ToString();

                        if(currVal == capability.FrameSize.Width.ToString() + "*" + capability.FrameSize.Height.ToString())
                        {
                            cameraWHItem.IsSelected = true;
                            isMatched = true;
                        }

                       cameraWH.Items.Add(cameraWHItem);
                    }

                    // Falls back to the first listed resolution when the stored value is not
                    // offered by this camera.
                    if(!isMatched && videoSource.VideoCapabilities.Length > 0)
                    {
                        ComboBoxItem firstItem = (ComboBoxItem)cameraWH.Items[0];
                        firstItem.IsSelected = true;
                    }
                }
            }
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            ComboBoxItem cameraItem = (ComboBoxItem)this.cameraName.SelectedItem;
            // An empty string is saved when no camera or no resolution is selected.
            string cameraNameVal = "";

            if (cameraItem != null)
            {
                cameraNameVal = cameraItem.Content.ToString();
            }

            ComboBoxItem cameraWHItem = (ComboBoxItem)this.cameraWH.SelectedItem;
            string cameraWHVal = "";

            if (cameraWHItem != null)
            {
                cameraWHVal = cameraWHItem.Content.ToString();
            }

            // The configuration lives in the record with id 1. It is reloaded, changed and saved,
            // then assigned to App.localStorage.cfg, so later readers of the in-memory
            // configuration see the new camera.
            Cfg newCfg = cfgBll.get(1);

            newCfg.cameraName = cameraNameVal;
            newCfg.cameraWH = cameraWHVal;

            cfgBll.update(newCfg);
            App.localStorage.cfg = newCfg;

            this.Close();
        }
    }
}
