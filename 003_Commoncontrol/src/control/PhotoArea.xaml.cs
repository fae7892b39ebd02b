using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common.util;
using Model;

namespace Common.control
{
    /// <summary>
    /// The area where the camera picture appears. The designer has no camera, so it shows the
    /// area itself.
    /// </summary>
    public partial class PhotoArea : UserControl
    {
        /// <summary>
        /// 当前元素
        /// </summary>
        private DControl currDControl = null;
        /// <summary>
        /// 是否在设计的编辑状态
        /// </summary>
        bool isDesign = true;

        Cfg pageCfg = null;

        public PhotoArea(DControl ctl, bool isDesign, Cfg pageCfg)
        {
            currDControl = ctl;
            this.isDesign = isDesign;
            this.pageCfg = pageCfg;
            InitializeComponent();
            // The frame marks the area in the designer only; elsewhere the camera picture fills it.
            area.Visibility = isDesign ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Applies size, place, opacity, rotation and corner radius from the DControl.
        /// </summary>
        public void updateElemenAttr(DControl dControl)
        {
            currDControl = dControl;
            Width = currDControl.width;
            Height = currDControl.height;
            int right = pageCfg.screenWidth - currDControl.left - currDControl.width;
            int bottom = pageCfg.screenHeight - currDControl.top - currDControl.height;
            Margin = new Thickness(currDControl.left, currDControl.top, right, bottom);
            // Stored opacity runs from 0 to 100.
            Opacity = currDControl.opacity / 100d;
            // The rotation goes into the element's TransformGroup, or a new one.
            TransformGroup transformGroup = RenderTransform as TransformGroup ?? new TransformGroup();
            TransformGroupUtil.GetRotateTransform(transformGroup).Angle = currDControl.rotateAngle;
            RenderTransform = transformGroup;
            RenderTransformOrigin = new Point(0.5, 0.5);
            Clip = GeometryUtil.getClip(currDControl.clip, currDControl.radius, currDControl.width, currDControl.height);
        }
    }
}
