using Evlalix.Model.Exceptions;

namespace Evlalix.Model.Interfaces
{
    /// <summary>
    /// Error logger that opens a ticket for each error it records.
    /// </summary>
    public interface IAppLogger
    {
        Task<UserException> Error(Exception exception);
    }
}
