namespace Evlalix.Model.Interfaces.Auth
{
    /// <summary>
    /// Sign-in with an OAuth 2 provider (Google).
    /// </summary>
    public interface IAuth2Service
    {
    }
}
