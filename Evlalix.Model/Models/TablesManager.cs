/*
 * Tables are keyed by their current Name, so the key has to follow any rename. ChangeTableName
 * therefore removes the entry under the old name before renaming and stores it under the new one.
 */
namespace Evlalix.Model.Models
{
    /// <summary>
    /// A user's tables, by name.
    /// </summary>
    public class TablesManager
    {
        private readonly Dictionary<string, TableExcel> tables = new Dictionary<string, TableExcel>();

        /// <summary>
        /// A table under a name already held replaces that one.
        /// </summary>
        public void Add(TableExcel table) => tables[table.Name] = table;

        public void Delete(TableExcel table) => tables.Remove(table.Name);

        public bool ContainsKey(TableExcel table) => tables.ContainsKey(table.Name);

        public bool ContainsName(string name) => tables.ContainsKey(name);

        public void ChangeTableName(TableExcel table, string newName)
        {
            // If newName is already held, that table is replaced, just as Add replaces it.
            tables.Remove(table.Name);
            table.Name = newName;
            table.LastModification = DateTime.Now;
            tables[newName] = table;
        }

        public int CountOfTables() => tables.Count;

        public IList<TableExcel> TablesToList() => tables.Values.ToList();

        public void Clear() => tables.Clear();
    }
}
