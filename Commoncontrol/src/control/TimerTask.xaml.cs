using System.Windows;
using System.Windows.Controls;
using Model;

namespace Common.control
{
    /// <summary>
    /// The designer's mark of a timed task: the task itself has no look, so the mark is shown only
    /// in the designer. Its windows set size, margin, opacity, clip and rotation on it.
    /// </summary>
    public partial class TimerTask : UserControl
    {
        /// <summary>
        /// 当前元素
        /// </summary>
        private DControl currDControl = null;
        /// <summary>
        /// 是否在设计的编辑状态
        /// </summary>
        bool isDesign = true;

        public TimerTask(DControl ctl, bool isDesign)
        {
            currDControl = ctl;
            this.isDesign = isDesign;
            InitializeComponent();
            ElementUtil.rotate(this, currDControl.rotateAngle);
            mark.Visibility = isDesign ? Visibility.Visible : Visibility.Hidden;
        }
    }
}
