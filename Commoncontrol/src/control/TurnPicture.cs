using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The picture carousel element; ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class TurnPicture : UserControl
    {
    }
}
