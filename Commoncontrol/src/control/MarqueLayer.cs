using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The layered carousel element; ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class MarqueLayer : UserControl
    {
    }
}
