/*
 * Holds one element row as plain auto-properties, with no checks or defaults beyond those of the
 * language. Until a reader fills them, ints are 0, bools are false and strings are null. Placement
 * and size are whole numbers, and the many per-kind settings share one flat class, so an element
 * carries every field whatever its type string says.
 */
namespace Model
{
    /// <summary>
    /// One element placed on a page: its place and size, its look, and the settings of its kind.
    /// </summary>
    public class DControl
    {
        /// <summary>
        /// turnPictureImages rows point back at this id through their dControlId column.
        /// TurnPictureImagesDal reads them by that column and can delete them all by it.
        /// </summary>
        public int id { get; set; }
        public int pageId { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public int idx { get; set; }
        /// <summary>
        /// left, top, width and height are ints, so any fractional position or size is dropped when
        /// it is stored here.
        /// </summary>
        public int left { get; set; }
        public int top { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public int opacity { get; set; }
        public int rotateAngle { get; set; }
        public int radius { get; set; }
        public string clip { get; set; }
        public bool isLocked { get; set; }
        public bool isTransparent { get; set; }
        public bool isManyTouch { get; set; }
        public bool isClickShow { get; set; }
        public bool isFlyScreen { get; set; }
        public bool isDialogFlyScreen { get; set; }
        public bool bindKey { get; set; }
        public int storageId { get; set; }
        public int storageIdOfMouseDown { get; set; }
        public bool isMouseDown { get; set; }
        public string content { get; set; }
        public string attrName { get; set; }
        public string fontColor { get; set; }
        public string fontFamily { get; set; }
        public int fontSize { get; set; }
        public int fontLineHeight { get; set; }
        public int fontTextAlignment { get; set; }
        public string fontWeight { get; set; }
        public bool autoplay { get; set; }
        public bool loop { get; set; }
        public int turnPictureSpeed { get; set; }
        public bool isScrollDown { get; set; }
        public bool isNotShowImagesPoint { get; set; }
        public bool isShowImagesTitle { get; set; }
        public int rowNum { get; set; }
        public int spacing { get; set; }
        public int heightWidthPercent { get; set; }
        public int showPart { get; set; }
        public string light { get; set; }
        public string position { get; set; }
        public string lookDirection { get; set; }
        public string upDirection { get; set; }
        public int cloneDControlId { get; set; }
        public bool isMirror { get; set; }
        public int dataSourcePageId { get; set; }
        public int fromRanking { get; set; }
        public int toRanking { get; set; }
        public int startScore { get; set; }
        public int endScore { get; set; }
        public int userId { get; set; }
        public int delayMs { get; set; }
        public int printingSeconds { get; set; }
        public int gotoProjectId { get; set; }
    }
}
