namespace Evlalix.Model.Enums
{
    public enum LoginStatus
    {
        None,
        // The sign-in provider has sent the user back with a code.
        Redirect
    }
}
