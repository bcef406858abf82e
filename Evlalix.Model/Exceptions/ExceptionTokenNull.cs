namespace Evlalix.Model.Exceptions
{
    /// <summary>
    /// The session has no token left: the user has to sign in again.
    /// </summary>
    public class ExceptionTokenNull : Exception
    {
        public ExceptionTokenNull() : base("The session has expired.") { }
    }
}
