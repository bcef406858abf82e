// Stand-in for the table storage back end (see README): keeps the tables in memory for as long as
// the app runs.
using Evlalix.Model.Interfaces;
using Evlalix.Model.Models;

namespace Evlalix.Backend
{
    /// <summary>
    /// Keeps each saved table by user and table name.
    /// </summary>
    public class ExcelFileRepository : IExcelFileRepository
    {
        private readonly Dictionary<(string User, string Table), TableExcel> tables = new Dictionary<(string, string), TableExcel>();

        public IReadOnlyCollection<TableExcel> Tables => tables.Values;

        public Task SaveAsync(User user, TableExcel table)
        {
            // A renamed table is stored once, under its new name.
            foreach (var key in tables.Where(e => e.Value == table).Select(e => e.Key).ToList())
            {
                tables.Remove(key);
            }
            table.LastModification = DateTime.Now;
            tables[(user.Name, table.Name)] = table;
            return Task.CompletedTask;
        }

        public Task DeleteTable(TableExcel table)
        {
            foreach (var key in tables.Where(e => e.Value == table).Select(e => e.Key).ToList())
            {
                tables.Remove(key);
            }
            return Task.CompletedTask;
        }
    }
}
