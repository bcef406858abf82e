using Evlalix.Model.Enums;

namespace Evlalix.Model.Models
{
    /// <summary>
    /// The person using the app, signed in or not, with the tables they hold.
    /// </summary>
    public class User
    {
        private readonly IList<ActionType> actions = new List<ActionType>();

        public string Name { get; set; }

        public string Picture { get; set; }

        public bool IsAuthtenticated { get; set; }

        public bool IsInvited { get; set; }

        /// <summary>
        /// Culture taken from the browser, given to the tables the user uploads.
        /// </summary>
        public string CultureDefault { get; set; } = Constants.CultureDefault;

        public Agent Agent { get; private set; } = new Agent();

        public Login Login { get; private set; } = new Login();

        public TablesManager TablesManager { get; private set; } = new TablesManager();

        public void AddUserAction(ActionType action) => actions.Add(action);

        public IList<TableExcel> TablesToList() => TablesManager.TablesToList();

        /// <summary>
        /// Signs out: the user is anonymous again and holds no tables.
        /// </summary>
        public void Clear()
        {
            Name = null;
            Picture = null;
            IsAuthtenticated = false;
            IsInvited = false;
            Login = new Login();
            TablesManager.Clear();
            actions.Clear();
        }

        /// <summary>
        /// The guest: signed in without an account.
        /// </summary>
        public static User Invited()
        {
            return new User { Name = "Guest", IsAuthtenticated = true, IsInvited = true };
        }
    }

    /// <summary>
    /// What the browser tells about itself.
    /// </summary>
    public class Agent
    {
        public string IPAddress { get; set; }

        public string UserAgent { get; set; }

        public string Platform { get; set; }

        public IList<string> Languages { get; set; } = new List<string>();
    }

    /// <summary>
    /// State of the sign-in with the provider.
    /// </summary>
    public class Login
    {
        public string Code { get; set; }

        public LoginStatus LoginStatus { get; set; }

        public string Redirect { get; set; }
    }
}
