namespace Common.util
{
    /// <summary>
    /// The serial, TCP and UDP windows import it beside DataUtil; its ToInt is DataUtil.ToInt.
    /// </summary>
    public class ComPortUtil : DataUtil
    {
    }
}
