using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The star-around element; ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class StarAround : UserControl
    {
    }
}
