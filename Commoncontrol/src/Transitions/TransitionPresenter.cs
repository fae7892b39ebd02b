using System.Windows.Controls;

namespace Common.Transitions
{
    /// <summary>
    /// The frame on the page surface that shows the current page's content.
    /// </summary>
    public class TransitionPresenter : ContentControl
    {
    }
}
