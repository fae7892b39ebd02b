/*
 * Holds the layout settings of one list-item template as plain read-write properties, with no
 * logic or checks of its own. The template has a size and a background image resource id. It also
 * has an image box and three text boxes (title, date and description), and each box has a show
 * flag, width, height, left and top. Each text box also carries fixed content, font size, colour,
 * family, line height, alignment and weight, repeated under its own prefix.
 */
namespace Model
{
    /// <summary>
    /// No property is validated or defaulted beyond the language defaults, so the show flags start
    /// false, the numbers start at zero and the strings start null until a caller sets them.
    /// Nothing ties a box's position or size to the template size, and alignment values outside 0
    /// to 2 are stored as given.
    /// </summary>
    public class CListTemplate
    {
        //展示控件id
        public int dControlId { get; set; }
        //模板宽
        public int templateWidth { get; set; }
        //模板高
        public int templateHeight { get; set; }
        //背景底图资源id
        public int templateBackgroundImageId { get; set; }
        //是否显示图片
        public bool isShowImage { get; set; }
        //图片宽
        public int imageWidth { get; set; }
        //图片高
        public int imageHeight { get; set; }
        //图片左位置
        public int imageLeft { get; set; }
        //图片上位置
        public int imageTop { get; set; }
        //是否显示题目
        public bool isShowTitle { get; set; }
        //题目宽
        public int titleWidth { get; set; }
        //题目高
        public int titleHeight { get; set; }
        //题目左位置
        public int titleLeft { get; set; }
        //题目上位置
        public int titleTop { get; set; }
        //固定内容
        public string titleContent { get; set; }
        //字体大小
        public int titleFontSize { get; set; }
        //字体颜色
        public string titleFontColor { get; set; }
        //字体
        public string titleFontFamily { get; set; }
        //行高
        public int titleFontLineHeight { get; set; }
        //文本的对齐方式    0:左 1：中 2：右
        public int titleFontTextAlignment { get; set; }
        //是否加粗
        public string titleFontWeight { get; set; }
        //是否显示日期
        public bool isShowDate { get; set; }
        //日期宽
        public int dateWidth { get; set; }
        //日期高
        public int dateHeight { get; set; }
        //日期左位置
        public int dateLeft { get; set; }
        //日期上位置
        public int dateTop { get; set; }
        //固定内容
        public string dateContent { get; set; }
        //字体大小
        public int dateFontSize { get; set; }
        //字体颜色
        public string dateFontColor { get; set; }
        //字体
        public string dateFontFamily { get; set; }
        //行高
        public int dateFontLineHeight { get; set; }
        //文本的对齐方式    0:左 1：中 2：右
        public int dateFontTextAlignment { get; set; }
        //是否加粗
        public string dateFontWeight { get; set; }

        //是否显示描述
        public bool isShowDescription { get; set; }
        //描述宽
        public int descriptionWidth { get; set; }
        //描述高
        public int descriptionHeight { get; set; }
        //描述左位置
        public int descriptionLeft { get; set; }
        //描述上位置
        public int descriptionTop { get; set; }
        //固定内容
        public string descriptionContent { get; set; }
        //字体大小
        public int descriptionFontSize { get; set; }
        //字体颜色
        public string descriptionFontColor { get; set; }
        //字体
        public string descriptionFontFamily { get; set; }
        //行高
        public int descriptionFontLineHeight { get; set; }
        //文本的对齐方式    0:左 1：中 2：右
        public int descriptionFontTextAlignment { get; set; }
        //是否加粗
        public string descriptionFontWeight { get; set; }
    }
}
