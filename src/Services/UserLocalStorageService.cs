using Blazored.LocalStorage;
using Evlalix.Model.Interfaces;

namespace Evlalix.Web.Client.Services
{
    /// <summary>
    /// What the browser's local storage keeps for the user.
    /// </summary>
    public class UserLocalStorageService : IUserLocalStorageService
    {
        private readonly ILocalStorageService localStorage;

        public UserLocalStorageService(ILocalStorageService localStorage)
        {
            this.localStorage = localStorage;
        }

        public async Task Clear()
        {
            await localStorage.ClearAsync();
        }
    }
}
