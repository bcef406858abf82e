using Evlalix.Model.Models.Feedback;

namespace Evlalix.Model.Interfaces.Feedback
{
    /// <summary>
    /// Inbox of the messages sent through the contact form.
    /// </summary>
    public interface IFeedbackService
    {
        Task SaveContact(SimpleContact contact);
    }
}
