namespace Model.dto
{
    /// <summary>
    /// One search condition given as a property name and its value, both as strings.
    /// </summary>
    public class QueryString
    {
        /// <summary>
        ///属性名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        ///属性值
        /// </summary>
        public string value { get; set; }
    }
}
