/*
 * Holds column indexes for a question's title, items A to H and answer, each starting at -1 until
 * a caller assigns a column.
 */
namespace TQuestionDesigner.util
{
    public class FieldPosition
    {


        public FieldPosition()
        {

            // -1 lies outside every zero-based index, so a position that was never set can be told
            // apart from column 0.
            this.title = -1;
            this.itemA = -1;
            this.itemB = -1;
            this.itemC = -1;
            this.itemD = -1;
            this.itemE = -1;
            this.itemF = -1;
            this.itemG = -1;
            this.itemH = -1;
            this.answer = -1;

        }

        public int title { get; set; } 
        public int itemA { get; set; }
        public int itemB { get; set; }
        public int itemC { get; set; }
        public int itemD { get; set; }
        public int itemE { get; set; }
        public int itemF { get; set; }
        public int itemG { get; set; }
        public int itemH { get; set; }
        public int answer { get; set; }
    }
}
