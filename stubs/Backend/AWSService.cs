// Stand-in for the AWS activity log (see README): keeps the records in memory.
using Evlalix.Model.Interfaces;

namespace Evlalix.Backend
{
    public class AWSService : IAWSService
    {
        private readonly List<(Exception Exception, string Ticket)> records = new List<(Exception, string)>();

        public IReadOnlyList<(Exception Exception, string Ticket)> Records => records;

        public Task SaveUserActivityExceptionData(Exception exception, string ticket)
        {
            records.Add((exception, ticket));
            return Task.CompletedTask;
        }
    }
}
