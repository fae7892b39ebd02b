using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The video element (element name "Video"); ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class CVideo : UserControl
    {
    }
}
