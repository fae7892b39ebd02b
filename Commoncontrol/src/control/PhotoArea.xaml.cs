using System.Windows;
using System.Windows.Controls;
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
            ElementUtil.place(this, currDControl, pageCfg);
            ElementUtil.rotate(this, currDControl.rotateAngle);
            Clip = GeometryUtil.getClip(currDControl.clip, currDControl.radius, currDControl.width, currDControl.height);
        }
    }
}
