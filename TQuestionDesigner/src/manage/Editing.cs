using Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TQuestionDesigner.util;

namespace TQuestionDesigner.manage
{
    /// <summary>
    /// The selection on the page surface: the selected element and the border drawn around it.
    /// </summary>
    public class Editing
    {
        /// <summary>
        /// The page grid the elements and the border are placed in.
        /// </summary>
        private readonly Grid pageGrid;

        private readonly Border editingBorder = new Border
        {
            BorderBrush = Brushes.Red,
            BorderThickness = new Thickness(2),
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Top,
            // The border lets clicks through to the element under it.
            IsHitTestVisible = false
        };

        /// <summary>
        /// The selected element, or null before the first click.
        /// </summary>
        public FrameworkElement currElement { get; private set; }

        public Editing(Grid pageGrid)
        {
            this.pageGrid = pageGrid;
            Panel.SetZIndex(editingBorder, int.MaxValue);
        }

        /// <summary>
        /// Selects the element (its Tag holds its DControl), unselects the one before and draws
        /// the border around it.
        /// </summary>
        public void select(FrameworkElement fe)
        {
            if (currElement != null && currElement != fe)
            {
                ControlUtil.unselected(currElement);
            }
            currElement = fe;
            ControlUtil.selected(fe);
            if (!pageGrid.Children.Contains(editingBorder))
            {
                pageGrid.Children.Add(editingBorder);
            }
            updateEditingBorder((DControl)fe.Tag);
        }

        /// <summary>
        /// Redraws the border from the DControl's size and place.
        /// </summary>
        public void updateEditingBorder(DControl dControl)
        {
            editingBorder.Width = dControl.width;
            editingBorder.Height = dControl.height;
            editingBorder.Margin = new Thickness(dControl.left, dControl.top, 0, 0);
        }
    }
}
