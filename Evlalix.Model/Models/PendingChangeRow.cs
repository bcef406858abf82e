using Evlalix.Model.Enums;

namespace Evlalix.Model.Models
{
    /// <summary>
    /// A change of a table not saved yet. For a changed cell, Value is the value it had before.
    /// </summary>
    public class PendingChangeRow
    {
        public int IdRow { get; set; }

        public int IdColumn { get; set; }

        public string Value { get; set; }

        public ChangeType ChangeType { get; set; }

        public static PendingChangeRow CellModified(int idRow, int idColumn, string previousValue)
        {
            return new PendingChangeRow { IdRow = idRow, IdColumn = idColumn, Value = previousValue, ChangeType = ChangeType.Change };
        }

        public static PendingChangeRow NewRow(int idRow)
        {
            return new PendingChangeRow { IdRow = idRow, ChangeType = ChangeType.AddedRow };
        }
    }
}
