// Stand-in for the feedback inbox (see README): keeps the messages in memory.
using Evlalix.Model.Interfaces.Feedback;
using Evlalix.Model.Models.Feedback;

namespace Evlalix.Backend
{
    public class FeedbackService : IFeedbackService
    {
        private readonly List<SimpleContact> contacts = new List<SimpleContact>();

        public IReadOnlyList<SimpleContact> Contacts => contacts;

        public Task SaveContact(SimpleContact contact)
        {
            contacts.Add(contact);
            return Task.CompletedTask;
        }
    }
}
