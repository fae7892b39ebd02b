using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Model;

namespace Common.control
{
    /// <summary>
    /// Shows the look of another element of the page, the one whose DControl id is cloneDControlId,
    /// mirrored when isMirror. An element of another page cannot be shown here, so the designer
    /// marks the clone instead.
    /// </summary>
    public partial class CloneFrameworkElement : UserControl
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

        public CloneFrameworkElement(DControl ctl, bool isDesign, Cfg pageCfg)
        {
            currDControl = ctl;
            this.isDesign = isDesign;
            this.pageCfg = pageCfg;
            InitializeComponent();
            ElementUtil.rotate(this, currDControl.rotateAngle);
            // The elements of the page are all there once this one is loaded.
            Loaded += (sender, e) => loadClone();
        }

        /// <summary>
        /// Paints the cloned element, found among this element's siblings by the DControl in its
        /// Tag.
        /// </summary>
        private void loadClone()
        {
            FrameworkElement source = null;
            Panel page = Parent as Panel;
            if (page != null)
            {
                foreach (UIElement child in page.Children)
                {
                    FrameworkElement fe = child as FrameworkElement;
                    DControl dc = fe?.Tag as DControl;
                    if (fe != this && dc != null && dc.id == currDControl.cloneDControlId)
                    {
                        source = fe;
                        break;
                    }
                }
            }
            cloneRect.Fill = source == null ? null : new VisualBrush(source) { Stretch = Stretch.Fill };
            mirror.ScaleX = currDControl.isMirror ? -1 : 1;
            markText.Text = "克隆 (" + currDControl.cloneDControlId + ")";
            mark.Visibility = source == null && isDesign ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Applies size, place and opacity, and shows the clone target anew.
        /// </summary>
        public void updateElementAttr(DControl dControl, bool isDesign)
        {
            currDControl = dControl;
            this.isDesign = isDesign;
            ElementUtil.place(this, currDControl, pageCfg);
            loadClone();
        }
    }
}
