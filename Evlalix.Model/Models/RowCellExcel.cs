namespace Evlalix.Model.Models
{
    /// <summary>
    /// A row seen as one CellExcel per column, writing through to the row's values.
    /// </summary>
    public class RowCellExcel
    {
        public RowCellExcel(TableExcel table, RowExcel row)
        {
            Row = row;
            Id = row.Index;
            Cells = table.Columns.Select((column, index) => new CellExcel(column, row, index, row.Index, table.DefaultCulture)).ToList();
        }

        public RowExcel Row { get; private set; }

        public int Id { get; private set; }

        public IList<CellExcel> Cells { get; private set; }
    }
}
