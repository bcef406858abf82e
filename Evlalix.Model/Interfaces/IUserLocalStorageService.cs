namespace Evlalix.Model.Interfaces
{
    /// <summary>
    /// What the browser keeps for the user.
    /// </summary>
    public interface IUserLocalStorageService
    {
        Task Clear();
    }
}
