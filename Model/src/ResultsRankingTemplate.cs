/*
 * Layout template for showing ranking entries of a component. It gives a canvas size and
 * background image id, then six blocks: head image, ranking, real name, start time, take time and
 * score. Each block has a show flag and a pixel box, and the five text blocks also carry a content
 * string and font settings. Blocks are independent, so clearing an isShow flag leaves that block's
 * other values in place. There is no id property, so dControlId is the only value tying a template
 * to its component.
 */
namespace Model
{
    public class ResultsRankingTemplate
    {
        public int dControlId { get; set; }//外键关联,意味着一一对应
        public int templateWidth { get; set; }//模板宽
        public int templateHeight { get; set; }//模板高
        public int templateBackgroundImageId { get; set; }//模板背景图

        /// <summary>
        /// The head image block has only its box and a corner radius; unlike the other five it
        /// carries no content string or font settings.
        /// </summary>
        public bool isShowHeadimg { get; set; }//是否显示头像，是为true,否为false
        public int headimgWidth { get; set; }//头像宽度px
        public int headimgHeight { get; set; }//头像高度px
        public int headimgLeft { get; set; }//头像水平位置px
        public int headimgTop { get; set; }//头像垂直位置px
        public int headimgRadius { get; set; }//头像圆角大小px


        /// <summary>
        /// Each text block follows one twelve-field pattern: show flag, width, height, left and top
        /// in px, a content string, then font size, color, family, line height, an alignment code
        /// and a weight.
        /// </summary>
        public bool isShowRanking { get; set; }//是否显示排名，是为true,否为false
        public int rankingWidth { get; set; }//排名宽度px
        public int rankingHeight { get; set; }//排名高度px
        public int rankingLeft { get; set; }//排名水平位置px
        public int rankingTop { get; set; }//排名垂直位置px
        public string rankingContent { get; set; }//排名显示的值，显示模板{ranking}
        public int rankingFontSize { get; set; }//排名显示字体大小
        public string rankingFontColor { get; set; }//排名字体颜色
        public string rankingFontFamily { get; set; }//排名字体类型
        public int rankingFontLineHeight { get; set; }//排名字体行高px
        /// <summary>
        /// Alignment is an integer code, so any value outside the three listed ones has no defined
        /// meaning in this class.
        /// </summary>
        public int rankingFontTextAlignment { get; set; }//排名字体对齐方式 1左对齐2居中对齐3右对齐
        /// <summary>
        /// Weight is kept as free text rather than a number or enum, so nothing here checks its
        /// value.
        /// </summary>
        public string rankingFontWeight { get; set; }//排名字体宽度 slim,red,italy



        /// <summary>
        /// Real name block repeats the ranking block's twelve-field pattern; only the prefix
        /// differs.
        /// </summary>
        public bool isShowRealname { get; set; }//是否显示姓名，是为true,否为false
        public int realnameWidth { get; set; }//姓名宽度px
        public int realnameHeight { get; set; }//姓名高度px
        public int realnameLeft { get; set; }//姓名水平位置px
        public int realnameTop { get; set; }//姓名垂直位置px
        public string realnameContent { get; set; }//姓名显示的值，显示模板{realname}
        public int realnameFontSize { get; set; }//姓名显示字体大小
        public string realnameFontColor { get; set; }//姓名字体颜色
        public string realnameFontFamily { get; set; }//姓名字体类型
        public int realnameFontLineHeight { get; set; }//姓名字体行高px
        public int realnameFontTextAlignment { get; set; }//姓名字体对齐方式 1左对齐2居中对齐3右对齐
        public string realnameFontWeight { get; set; }//姓名字体宽度 slim,red,italy



        /// <summary>
        /// These fields lay out where a start time is shown; the time value itself is not stored in
        /// this class.
        /// </summary>
        public bool isShowStartTime { get; set; }//是否显示开始时间，是为true,否为false
        public int startTimeWidth { get; set; }//开始时间宽度px
        public int startTimeHeight { get; set; }//开始时间高度px
        public int startTimeLeft { get; set; }//开始时间水平位置px
        public int startTimeTop { get; set; }//开始时间垂直位置px
        public string startTimeContent { get; set; }//开始时间显示的值，显示模板{startTime}
        public int startTimeFontSize { get; set; }//开始时间显示字体大小
        public string startTimeFontColor { get; set; }//开始时间字体颜色
        public string startTimeFontFamily { get; set; }//开始时间字体类型
        public int startTimeFontLineHeight { get; set; }//开始时间字体行高px
        public int startTimeFontTextAlignment { get; set; }//开始时间字体对齐方式 1左对齐2居中对齐3右对齐
        public string startTimeFontWeight { get; set; }//开始时间字体宽度 slim,red,italy



        /// <summary>
        /// Take time block repeats the same twelve-field pattern, positioned independently of the
        /// others.
        /// </summary>
        public bool isShowTakeTime { get; set; }//是否显示用时，是为true,否为false
        public int takeTimeWidth { get; set; }//用时宽度px
        public int takeTimeHeight { get; set; }//用时高度px
        public int takeTimeLeft { get; set; }//用时水平位置px
        public int takeTimeTop { get; set; }//用时垂直位置px
        public string takeTimeContent { get; set; }//用时显示的值，显示模板{takeTime}
        public int takeTimeFontSize { get; set; }//用时显示字体大小
        public string takeTimeFontColor { get; set; }//用时字体颜色
        public string takeTimeFontFamily { get; set; }//用时字体类型
        public int takeTimeFontLineHeight { get; set; }//用时字体行高px
        public int takeTimeFontTextAlignment { get; set; }//用时字体对齐方式 1左对齐2居中对齐3右对齐
        public string takeTimeFontWeight { get; set; }//用时字体宽度 slim,red,italy



        /// <summary>
        /// Score block is the last of the five text blocks and has the same twelve fields as
        /// ranking.
        /// </summary>
        public bool isShowScore { get; set; }//是否显示得分，是为true,否为false
        public int scoreWidth { get; set; }//得分宽度px
        public int scoreHeight { get; set; }//得分高度px
        public int scoreLeft { get; set; }//得分水平位置px
        public int scoreTop { get; set; }//得分垂直位置px
        public string scoreContent { get; set; }//得分显示的值，显示模板{score}
        public int scoreFontSize { get; set; }//得分显示字体大小
        public string scoreFontColor { get; set; }//得分字体颜色
        public string scoreFontFamily { get; set; }//得分字体类型
        public int scoreFontLineHeight { get; set; }//得分字体行高px
        public int scoreFontTextAlignment { get; set; }//得分字体对齐方式 1左对齐2居中对齐3右对齐
        public string scoreFontWeight { get; set; }//得分字体宽度 slim,red,italy
    }
}
