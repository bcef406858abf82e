using Evlalix.Model.Models;

namespace Evlalix.Interfaces
{
    /// <summary>
    /// The user of this browser session and the session-wide events.
    /// </summary>
    public interface ISessionSingletonService
    {
        User User { get; }

        /// <summary>
        /// Replaces the session user and raises OnUserAuthenticated.
        /// </summary>
        void SetUser(User user);

        event Action OnUserAuthenticated;

        /// <summary>
        /// Never null, so the layout can invoke it without a check.
        /// </summary>
        Action<bool> OnMobileModeChanged { get; set; }
    }
}
