namespace Model
{
    /// <summary>
    /// Shares the eight option fields of the other question types even for true/false questions.
    /// </summary>
    public class QuestionTf
    {
        public int id { get; set; }//题目ID
        public string title { get; set; }//题目
        public string itemA { get; set; }//选项A
        public string itemB { get; set; }//选项B
        public string itemC { get; set; }//选项C
        public string itemD { get; set; }//选项D
        /// <summary>
        /// Held as free text with no format enforced by this type.
        /// </summary>
        public string answer { get; set; }//答案
        public string analysis { get; set; }//解析
        public int idx { get; set; }
        public int examId { get; set; }//关联到哪个考试
        /// <summary>
        /// Media ids read 0 when the question has no attached image, file or video.
        /// </summary>
        public int storageImageId { get; set; }//图片素材
        public string itemE { get; set; }//选项E
        public string itemF { get; set; }//选项F
        public string itemG { get; set; }//选项G
        public string itemH { get; set; }//选项H
        public int storageFileId { get; set; }//文件素材
        public int storageVideoId { get; set; }//视频素材
    }
}
