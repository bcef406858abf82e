namespace Evlalix.Model.Exceptions
{
    /// <summary>
    /// An error as told to the user, with the ticket that follows it up.
    /// </summary>
    public class UserException : Exception
    {
        public UserException(string ticket, Exception inner) : base(inner.Message, inner)
        {
            Ticket = ticket;
        }

        public string Ticket { get; private set; }
    }
}
