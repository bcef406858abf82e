namespace Evlalix.Model.Exceptions
{
    /// <summary>
    /// The state sent back by the sign-in provider is not the one stored when the sign-in began.
    /// </summary>
    public class ExceptionInvalidStateParameter : Exception
    {
        public ExceptionInvalidStateParameter() : base("Invalid state parameter.") { }
    }
}
