namespace Model.dto
{
    /// <summary>
    /// 用户得分
    /// </summary>
    public class UserScore
    {
        /// <summary>
        /// userId
        /// </summary>
        public int userId { get; set; }

        /// <summary>
        /// score
        /// </summary>
        public int score { get; set; }
    }
}
