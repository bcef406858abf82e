/*
 * Draws the private-site sidebar in code: two collapsible sections, Design and Work Area, each
 * holding a card of router links, followed by a Logout link. Each section header toggles a
 * BlazorBootstrap Collapse whose instance is written back into a field by reference capture during
 * rendering. The component keeps the base-relative current URL up to date from NavigationManager.
 * It subscribes to LocationChanged in OnInitialized and must unsubscribe in Dispose. Logout
 * empties the user's local storage and then navigates to the app base path.
 */
using System;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using static System.Net.WebRequestMethods;
using Evlalix.Model.Interfaces;
using Evlalix.Interfaces;

namespace Evlalix.Web.Client.Layout.PrivateSite.Components
{
    public class NavMenu : ComponentBase, IDisposable
    {


        /// <summary>
        /// Only logout uses this service; it empties the stored user data before leaving the page.
        /// </summary>
        [Inject]
        private IUserLocalStorageService userLocalStorage { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private ISessionSingletonService session { get; set; }

        /// <summary>
        /// Both fields stay null until the first render creates the Collapse components and their
        /// reference captures run, so a toggle works only after that render.
        /// </summary>
        private Collapse designCollapse;
        private Collapse workAreaCollapse;

        private string currentUrl;

        /// <summary>
        /// Sequence numbers here are fixed literals so the diff can match frames between renders;
        /// each helper opens its own region, so its inner numbering restarts at 0 without clashing
        /// with these.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"btn-toggle-sidebar top-row ps-3 navbar navbar-dark\"><div class=\"container-fluid logo\" style=\"justify-content:center\"></div></div>");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "sidebar");
            builder.OpenElement(3, "ul");
            builder.AddAttribute(4, "class", "nav flex-column");

            // The toggle lambdas read designCollapse and workAreaCollapse at click time, because the
            // fields are only filled by reference capture after the Collapse components exist.
            renderSection(builder, 5, "bi bi-gear", "Design", () => designCollapse.ToggleAsync(), designLinks, value => designCollapse = value);
            renderSection(builder, 6, "bi bi-person-workspace", "Work Area", () => workAreaCollapse.ToggleAsync(), workAreaLinks, value => workAreaCollapse = value);

            builder.OpenElement(7, "li");
            builder.AddAttribute(8, "class", "nav-item");
            builder.OpenElement(9, "a");
            builder.AddAttribute(10, "href", "#");
            builder.AddAttribute(11, "class", "nav-link");
            // Blocks the browser from following the "#" href, so the click only runs logout
            // instead of also changing the URL fragment.
            builder.AddEventPreventDefaultAttribute(12, "onclick", true);
            builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, logout));
            renderLabel(builder, 14, "bi bi-door-closed", "Logout");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The whole section sits in one region keyed by the caller's sequence (5 for Design, 6 for
        /// Work Area), so both sections can reuse the same inner numbers 0 to 9. The header anchor
        /// runs the toggle delegate, and the Collapse receives the link card as its content. The
        /// capture delegate hands the created Collapse back to the field that the toggle will later
        /// read.
        /// </summary>
        private void renderSection(RenderTreeBuilder builder, int sequence, string icon, string text, Func<Task> toggle, RenderFragment links, Action<Collapse> capture)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", "nav-link dropdown-toggle");
            builder.AddEventPreventDefaultAttribute(4, "onclick", true);
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, toggle));
            renderLabel(builder, 6, icon, text);
            builder.CloseElement();
            builder.OpenComponent<Collapse>(7);
            builder.AddComponentParameter(8, "ChildContent", menuCard(links));
            // The renderer passes the instance as object, so it is cast to Collapse before it
            // reaches the field-setting delegate.
            builder.AddComponentReferenceCapture(9, value => capture((Collapse)value));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps the links in Card &gt; CardBody &gt; ul.list-unstyled; each nested fragment
        /// renders with its own builder, so sequence numbers start again at 0 at every level.
        /// </summary>
        private RenderFragment menuCard(RenderFragment links) => card =>
        {
            card.OpenComponent<Card>(0);
            card.AddComponentParameter(1, "class", "my-card");
            card.AddComponentParameter(2, "ChildContent", (RenderFragment)(body =>
            {
                body.OpenComponent<CardBody>(0);
                body.AddComponentParameter(1, "ChildContent", (RenderFragment)(list =>
                {
                    list.OpenElement(0, "ul");
                    list.AddAttribute(1, "class", "list-unstyled");
                    list.AddContent(2, links);
                    list.CloseElement();
                }));
                body.CloseComponent();
            }));
            card.CloseComponent();
        };

        /// <summary>
        /// Each link gets its own sequence (0, 1, 2), and renderLink turns that into a region for
        /// the link's inner frames.
        /// </summary>
        private void designLinks(RenderTreeBuilder builder)
        {
            renderLink(builder, 0, "design/upload", "bi bi-cloud-arrow-up", "Upload");
            renderLink(builder, 1, "design/tables", "bi bi-table", "Tables");
            renderLink(builder, 2, "design/columns", "bi bi-columns", "Columns");
        }

        private void workAreaLinks(RenderTreeBuilder builder)
        {
            renderLink(builder, 0, "dashboard", "bi bi-speedometer2", "Dashboard");
        }

        /// <summary>
        /// NavLink is used instead of a plain anchor so the router can mark the link that matches
        /// the current location; the icon and text are rendered inside it through renderLabel.
        /// </summary>
        private void renderLink(RenderTreeBuilder builder, int sequence, string href, string icon, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(2);
            builder.AddComponentParameter(3, "href", href);
            builder.AddComponentParameter(4, "class", "nav-link");
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content => renderLabel(content, 0, icon, text)));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shared by section headers, links and Logout: a Bootstrap icon element followed by a span
        /// with the visible text, grouped in a region under the caller's sequence.
        /// </summary>
        private void renderLabel(RenderTreeBuilder builder, int sequence, string icon, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "i");
            builder.AddAttribute(1, "class", icon);
            builder.CloseElement();
            builder.OpenElement(2, "span");
            builder.AddAttribute(3, "class", "tb-item");
            builder.AddContent(4, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Stores the starting path before subscribing, so currentUrl has a value even if no
        /// navigation ever happens.
        /// </summary>
        protected override void OnInitialized()
        {
            currentUrl = NavigationManager.ToBaseRelativePath(NavigationManager.Uri);
            NavigationManager.LocationChanged += OnLocationChanged;
        }

        /// <summary>
        /// e.Location is absolute; ToBaseRelativePath strips the app base, leaving for example
        /// "design/tables", and StateHasChanged queues a re-render with the new value.
        /// </summary>
        private void OnLocationChanged(object sender, LocationChangedEventArgs e)
        {
            currentUrl = NavigationManager.ToBaseRelativePath(e.Location);
            StateHasChanged();
        }


        /// <summary>
        /// NavigationManager outlives this component, so without unsubscribing it would keep the
        /// component alive and call StateHasChanged on it after disposal.
        /// </summary>
        public void Dispose()
        {
            NavigationManager.LocationChanged -= OnLocationChanged;
        }



        /// <summary>
        /// The clear is awaited before navigating, so the storage is already empty when the base
        /// page loads. NavigateTo with forceLoad false performs client-side navigation, and replace
        /// false adds a history entry.
        /// </summary>
        private async Task logout()
        {
            await userLocalStorage.Clear();
            NavigationManager.NavigateTo("", false, false);
        }

    }

}
