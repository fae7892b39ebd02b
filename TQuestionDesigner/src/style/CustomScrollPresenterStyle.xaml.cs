/*
 * Marks preview left-button presses on the scroll content presenter handled, so ordinary handlers
 * further along never receive them.
 */
using System.Windows;
using System.Windows.Input;

namespace TQuestionDesigner.style
{
    public partial class CustomScrollPresenterStyle: ResourceDictionary
    {
        public void ScrollContentPresenter_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
