/*
 * Handles the return from a Google sign-in. It reads the code and state query parameters and
 * compares the state with the value saved under "oauth_state" in local storage. If they match, it
 * records the code, a redirect status and the redirect address on the shared session, then
 * navigates to the dashboard. The page renders nothing.
 */
using Blazored.LocalStorage;
using Evlalix.Interfaces;
using Evlalix.Model.Enums;
using Evlalix.Model.Exceptions;
using Evlalix.Model.Interfaces;
using Evlalix.Web.Client.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;

namespace Evlalix.Web.Client.Pages.Google
{
    [AllowAnonymous]
    [Route("/signin-google")]
    public class Signin_google : ComponentBase
    {
        [Inject]
        private ILocalStorageService sessionStorage { get; set; } = null!;
        [Inject]
        private ISessionSingletonService session { get; set; } = null!;
        [Inject]
        private IExcelFileRepository excelService { get; set; } = null!;
        [Inject]
        private NavigationManager _navigation { get; set; } = null!;
        [Inject]
        private HttpClient Http { get; set; } = null!;

        /// <summary>
        /// Renders no markup, since all the work happens in OnInitializedAsync.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
        }

        protected override async Task OnInitializedAsync()
        {
            var query = HttpUtility.ParseQueryString(_navigation.ToAbsoluteUri(_navigation.Uri).Query);
            var code = query["code"];
            var state = query["state"];

            // A missing or empty saved state also fails this check, so the code is never stored
            // unless a state was saved in local storage beforehand.
            var savedState = await sessionStorage.GetItemAsync<string>("oauth_state");
            if (string.IsNullOrEmpty(savedState) || state != savedState)
            {
                // Estado inválido, possível ataque CSRF
                throw new ExceptionInvalidStateParameter();
            }

            session.User.Login.Code = code;
            session.User.Login.LoginStatus = LoginStatus.Redirect;
            // Built from the relative path "signin-google" against the app's base URI.
            session.User.Login.Redirect = _navigation.ToAbsoluteUri("signin-google").ToString();
            _navigation.NavigateTo("dashboard");
        }
    }
}
