/*
 * Draws the right-aligned top bar: the user's avatar, plus, only for an authenticated session
 * user, a small dropdown with a single Log Out item. The dropdown toggle shows the user's name, or
 * a generic avatar image when the session reports mobile mode. The component re-renders on the
 * session's OnUserAuthenticated and OnMobileModeChanged events, added in OnInitialized and removed
 * in Dispose. Sign-out clears browser localStorage through JS interop, clears the session user and
 * navigates to the base path.
 */
using Evlalix.Model.Interfaces.Auth;
using Microsoft.AspNetCore.Components;
using Evlalix.Interfaces;
using System.Threading.Tasks;
using System.Reflection;
using System;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using BlazorBootstrap;

namespace Evlalix.Web.Client.Layout.PrivateSite.Components
{

    public class TopMenu : ComponentBase, IDisposable
    {


        [Inject]
        private IAuth2Service auth2 { get; set; }

        [Inject]
        private IJSRuntime JS { get; set; }

        [Inject]
        private ISessionSingletonService session { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        private ElementReference logoutForm;
        private ElementReference btnSubmit;

        /// <summary>
        /// Read from the shared session on every render, so a re-render triggered by
        /// HandleUserAuthenticated picks up the new state.
        /// </summary>
        protected bool IsAuthenticated {
            get {
                return session.User.IsAuthtenticated;
            }
        }

        /// <summary>
        /// False until the session raises OnMobileModeChanged; it only affects the dropdown toggle
        /// content.
        /// </summary>
        private bool isMobile;

        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex justify-content-end w-100");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "p-2");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex align-items-center");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "p-2");
            // The picture is resolved again on each render, so a changed session picture shows
            // after the next StateHasChanged.
            renderAvatar(builder, 8, picture());
            builder.CloseElement();
            // The dropdown keeps sequence 9 whether or not it is present, so the diff can add or
            // remove it cleanly when authentication changes.
            if (IsAuthenticated) {
                builder.OpenComponent<Dropdown>(9);
                builder.AddComponentParameter(10, "Size", Size.Small);
                builder.AddComponentParameter(11, "ChildContent", (RenderFragment)userMenu);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wrapped in a region so the same markup can be emitted with inner numbers 0 to 4 from
        /// both the top bar and the dropdown toggle.
        /// </summary>
        private void renderAvatar(RenderTreeBuilder builder, int sequence, string source) {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "img");
            builder.AddAttribute(1, "src", source);
            builder.AddAttribute(2, "class", "rounded-circle");
            builder.AddAttribute(3, "height", "25");
            builder.AddAttribute(4, "loading", "lazy");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The toggle content uses sequence 0 for the avatar and 1 for the name, so a switch
        /// between mobile and desktop is seen as different frames rather than a patched one.
        /// </summary>
        private void userMenu(RenderTreeBuilder builder) {
            builder.OpenComponent<DropdownToggleButton>(0);
            builder.AddComponentParameter(1, "Color", ButtonColor.Secondary);
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(content => {
                if (isMobile) {
                    renderAvatar(content, 0, "assets/user.png");
                } else {
                    content.AddContent(1, session.User.Name);
                }
            }));
            builder.CloseComponent();

            builder.OpenComponent<DropdownMenu>(3);
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(items => {
                items.OpenComponent<DropdownItem>(0);
                // signout is bound as the item's onclick component parameter; the To value of "#"
                // gives the link a target without leaving the page.
                items.AddComponentParameter(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, signout));
                items.AddComponentParameter(2, "To", "#");
                items.AddComponentParameter(3, "Type", ButtonType.Link);
                items.AddComponentParameter(4, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Log Out")));
                items.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override void OnInitialized() {
            base.OnInitialized();
            session.OnUserAuthenticated += HandleUserAuthenticated;
            // Reads the executing assembly's informational version attribute and writes it to
            // standard output once per initialization.
            var version = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            Console.WriteLine("Version:" + version);

            session.OnMobileModeChanged += HandleMobileChanged;
        }

        /// <summary>
        /// The session outlives this menu, so its handlers are taken off when the menu goes.
        /// </summary>
        public void Dispose() {
            session.OnUserAuthenticated -= HandleUserAuthenticated;
            session.OnMobileModeChanged -= HandleMobileChanged;
        }

        /// <summary>
        /// Raised by the session; the value is stored and a re-render is queued so the dropdown
        /// toggle switches between name and avatar.
        /// </summary>
        private void HandleMobileChanged(bool value) {
            isMobile = value;
            StateHasChanged();
        }

        /// <summary>
        /// No local state is kept here: IsAuthenticated and picture() read the session directly, so
        /// a re-render is enough.
        /// </summary>
        private void HandleUserAuthenticated() {
            StateHasChanged();
        }

        /// <summary>
        /// A null or empty session picture falls back to the bundled image; for example "" returns
        /// "assets/user.png", and any other string is returned unchanged.
        /// </summary>
        private string picture() {
            String pic = session.User.Picture;
            if (pic == null || pic.Length ==  0) {
                return "assets/user.png";
            }
            return pic;
        }

        /// <summary>
        /// Storage is cleared and the session user reset before navigating, so the page shown after
        /// navigation sees no stored user.
        /// </summary>
        private async Task signout() {
            await JS.InvokeVoidAsync("localStorage.clear");
            session.User.Clear();
            NavigationManager.NavigateTo("", false, false);
        }


    }

}
