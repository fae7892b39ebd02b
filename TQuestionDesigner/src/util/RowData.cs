/*
 * Pairs one row's string cells and its index with the FieldPosition that locates its fields.
 */
namespace TQuestionDesigner.util
{
    public class RowData
    {
        public string[] row { get; set; }
        public int idx { get; set; }

        public FieldPosition fieldPosition { get; set; }


    }
}
