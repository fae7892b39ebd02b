using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The video slider element; ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class CVideoSlider : UserControl
    {
    }
}
