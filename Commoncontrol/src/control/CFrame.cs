using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The frame element that shows pages; ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class CFrame : UserControl
    {
    }
}
