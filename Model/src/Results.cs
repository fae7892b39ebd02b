namespace Model
{
    /// <summary>
    /// One saved exam attempt.
    /// </summary>
    public class Results
    {
        public int id { get; set; }//主键ID
        public int examId { get; set; }//关联到哪个考试
        public int userId { get; set; }//关联到哪个用户
        public int score { get; set; }//得分
        /// <summary>
        /// Int seconds cap at 2,147,483,647.
        /// </summary>
        public int takeTime { get; set; }//耗时
        public int startTime { get; set; }//开始时间戳
        public int endTime { get; set; }//结束时间戳
        public string guid { get; set; }//考试记录的唯一标识
        /// <summary>
        /// JSON text here, whereas Exam.scoreList is a List of UserScore objects.
        /// </summary>
        public string scoreList { get; set; }//考试得分细节列表JSON内容
    }
}
