// Stand-in for the error logger and ticketing service (see README): writes to the console.
using Evlalix.Model.Exceptions;
using Evlalix.Model.Interfaces;

namespace Evlalix.Backend
{
    public class AppLogger : IAppLogger
    {
        /// <summary>
        /// Writes the exception to the console and opens a new ticket for it.
        /// </summary>
        public Task<UserException> Error(Exception exception)
        {
            string ticket = "T-" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();
            Console.WriteLine(ticket + ": " + exception);
            return Task.FromResult(new UserException(ticket, exception));
        }
    }
}
