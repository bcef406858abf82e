using Evlalix.Model.Models;

namespace Evlalix.Model.Interfaces
{
    /// <summary>
    /// Back end where the users' tables are stored.
    /// </summary>
    public interface IExcelFileRepository
    {
        Task SaveAsync(User user, TableExcel table);

        Task DeleteTable(TableExcel table);
    }
}
