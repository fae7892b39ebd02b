namespace Model
{
    /// <summary>
    /// Unlike the typed question classes it has no id and carries its kind in type instead.
    /// </summary>
    public class Question
    {
        public string title { get; set; }//题目
        public string itemA { get; set; }//选项A
        public string itemB { get; set; }//选项B
        public string itemC { get; set; }//选项C
        public string itemD { get; set; }//选项D
        public string answer { get; set; }//答案
        public string analysis { get; set; }//解析
        public string type { get; set; }//题型：radio
        public int examId { get; set; }//关联到哪个考试
        public int storageImageId { get; set; }//图片素材

        /// <summary>
        /// Options E to H are optional text and stay null when a question has fewer choices.
        /// </summary>
        public string itemE { get; set; }//选项E
        public string itemF { get; set; }//选项F
        public string itemG { get; set; }//选项G
        public string itemH { get; set; }//选项H
        public int idx { get; set; }
        public int storageFileId { get; set; }//文件素材
        public int storageVideoId { get; set; }//视频素材
    }
}
