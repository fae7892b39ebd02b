using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The video form element (element name "VideoForm"); ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class CVideoForm : UserControl
    {
    }
}
