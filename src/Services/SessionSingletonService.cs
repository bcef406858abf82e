using Evlalix.Interfaces;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Services
{
    /// <summary>
    /// The user of this browser session; anonymous until SetUser.
    /// </summary>
    public class SessionSingletonService : ISessionSingletonService
    {
        public User User { get; private set; } = new User();

        public event Action OnUserAuthenticated;

        public Action<bool> OnMobileModeChanged { get; set; } = _ => { };

        public void SetUser(User user)
        {
            User = user;
            OnUserAuthenticated?.Invoke();
        }
    }
}
