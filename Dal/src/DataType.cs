namespace Dal
{
    public class DataType
    {
        /// <summary>
        /// The number the text holds, or 0 when it holds none.
        /// </summary>
        public static int ToInt32(string value)
        {
            int result;
            int.TryParse(value, out result);
            return result;
        }
    }
}
