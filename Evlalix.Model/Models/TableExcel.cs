namespace Evlalix.Model.Models
{
    /// <summary>
    /// A table made from a sheet, or added empty, with what the editor keeps beside its rows.
    /// </summary>
    public class TableExcel
    {
        public string Name { get; set; }

        public string FileName { get; set; }

        public DateTime DateCreation { get; set; } = DateTime.Now;

        public DateTime LastModification { get; set; } = DateTime.Now;

        public string DefaultCulture { get; set; } = Constants.CultureDefault;

        public IList<Column> Columns { get; set; } = new List<Column>();

        public IList<RowExcel> Rows { get; set; } = new List<RowExcel>();

        /// <summary>
        /// Distinct values of each column, by the column's Key.
        /// </summary>
        public IDictionary<string, IList<CellSettingValue>> UniqueValues { get; set; } = new Dictionary<string, IList<CellSettingValue>>();

        /// <summary>
        /// Changes not saved yet, keyed "row.column" for a cell and "row" for a new row.
        /// </summary>
        public IDictionary<string, PendingChangeRow> PendingChanges { get; set; } = new Dictionary<string, PendingChangeRow>();

        public UploadInfo Upload { get; set; } = new UploadInfo();

        public static TableExcel NewTable(string name, string userName)
        {
            // The owner is the repository's business; a new table starts with one text column.
            TableExcel table = new TableExcel { Name = name, FileName = name + ".xlsx" };
            table.Columns.Add(new Column("Column 1", Enums.ExcelCellType.String));
            table.CalcularUniqueValues();
            return table;
        }

        public IList<CellSettingValue> GetUniqueValues(string columnName)
        {
            Column column = Columns.FirstOrDefault(e => e.Name == columnName);
            if (column != null && UniqueValues.TryGetValue(column.Key, out IList<CellSettingValue> values))
            {
                return values;
            }
            return new List<CellSettingValue>();
        }

        /// <summary>
        /// Computes again the distinct values of every column; a value already listed keeps its
        /// colour.
        /// </summary>
        public void CalcularUniqueValues()
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                Column column = Columns[i];
                UniqueValues.TryGetValue(column.Key, out IList<CellSettingValue> previous);
                UniqueValues[column.Key] = Rows.Select(row => row.Values[i]).Distinct()
                    .Select(value => new CellSettingValue
                    {
                        Value = value,
                        Color = previous?.FirstOrDefault(e => e.Value == value)?.Color ?? ""
                    }).ToList();
            }
        }
    }

    /// <summary>
    /// What an upload found: the names of the user's tables that the sheet matches.
    /// </summary>
    public class UploadInfo
    {
        public IList<string> Matches { get; set; } = new List<string>();
    }
}
