namespace Evlalix.Model.Models
{
    /// <summary>
    /// A row of a table: its values as text, in the order of the columns. Index identifies the
    /// row and does not change when other rows are sorted or deleted.
    /// </summary>
    public class RowExcel
    {
        public RowExcel(int index, IList<string> values)
        {
            Index = index;
            Values = values;
        }

        public int Index { get; set; }

        public IList<string> Values { get; set; }
    }
}
