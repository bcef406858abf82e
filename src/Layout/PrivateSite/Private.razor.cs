/*
 * Builds the signed-in layout: a sidebar menu, a mobile bottom bar, mobile and IP detector
 * components, a top menu, an optional guest warning, and the routed page inside an error boundary
 * with a preloader and toast host. The injected session service is read while rendering to decide
 * on the guest banner. It also receives mobile-mode changes forwarded from the detector's
 * callback. Elements must open and close in strict nesting order, and each sequence number marks a
 * fixed position in the tree that Blazor's diffing compares between renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Interfaces;

namespace Evlalix.Web.Client.Layout.PrivateSite
{
    public class Private : LayoutComponentBase
    {
        /// <summary>
        /// Set by injection before the first render; IsGuest reads its User and HandleMobileChanged
        /// its callback, so both expect these to be populated.
        /// </summary>
        [Inject] private ISessionSingletonService session { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page");
            builder.AddAttribute(2, "b-3lez6qbdb6");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "wrapper");
            builder.AddAttribute(5, "b-3lez6qbdb6");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "sidebar");
            builder.AddAttribute(8, "b-3lez6qbdb6");
            builder.OpenComponent<Evlalix.Web.Client.Layout.PrivateSite.Components.NavMenu>(9);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            // At this point the sidebar and wrapper divs are closed, so the mobile bar and
            // detectors below sit directly inside the page div, beside the sidebar wrapper rather
            // than within it.
            builder.AddMarkupContent(10, "\r\n\r\n    ");
            builder.OpenComponent<Evlalix.Web.Client.Layout.PrivateSite.Components.NavMenuMobile>(11);
            builder.CloseComponent();
            builder.AddMarkupContent(12, "\r\n    \r\n    ");
            builder.OpenComponent<Evlalix.Web.Client.Components.Atomic.MobileDetector>(13);
            // The callback is created with this layout as receiver, so besides running
            // HandleMobileChanged, Blazor re-renders the layout after each notification.
            builder.AddComponentParameter(14, "OnMobileChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, HandleMobileChanged));
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\r\n    ");
            builder.OpenComponent<Evlalix.Web.Client.Components.Atomic.IPDetector>(16);
            builder.CloseComponent();
            builder.AddMarkupContent(17, "\r\n    ");
            builder.OpenElement(18, "main");
            builder.AddAttribute(19, "b-3lez6qbdb6");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "top-row px-4");
            builder.AddAttribute(22, "b-3lez6qbdb6");
            builder.OpenComponent<Evlalix.Web.Client.Layout.PrivateSite.Components.TopMenu>(23);
            builder.CloseComponent();
            builder.CloseElement();
            // The banner keeps sequence number 24 whether or not it is emitted, so the diff can
            // add or drop it between renders without disturbing the article that follows.
            if (IsGuest())
            {
                builder.AddMarkupContent(24, "<div class=\"alert alert-warning p-2 m-2\" role=\"alert\" b-3lez6qbdb6><b b-3lez6qbdb6>Please note:</b> As you are in guest mode, all actions and data stored will be deleted at the end of the\r\n                session\r\n            </div>");
            }
            builder.OpenElement(25, "article");
            builder.AddAttribute(26, "class", "content px-4");
            builder.AddAttribute(27, "b-3lez6qbdb6");
            builder.OpenComponent<Evlalix.Web.Client.Components.Error.General.CustomErrorBoundary>(28);
            // The child content is built with its own builder; Body is the routed page that the
            // layout wraps, placed after the preloader and toast container.
            builder.AddAttribute(29, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<BlazorBootstrap.Preload>(30);
                __builder2.AddComponentParameter(31, "LoadingText", "Loading...");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(32, "\r\n\r\n                ");
                __builder2.OpenComponent<BlazorBootstrap.Toasts>(33);
                __builder2.AddComponentParameter(34, "class", "p-3");
                __builder2.AddComponentParameter(35, "AutoHide", true);
                __builder2.AddComponentParameter(36, "Placement", BlazorBootstrap.ToastsPlacement.TopRight);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(37, "\r\n\r\n                ");
                __builder2.AddContent(38, Body);
            }));
            builder.CloseComponent();
            // These three closes end article, main and the outer page div, in the reverse of the
            // order they were opened.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(39, "\r\n\r\n");
            // The error UI and sidebar script are emitted after the page div closes, as siblings
            // of it rather than children.
            builder.AddMarkupContent(40, "<div id=\"blazor-error-ui\" b-3lez6qbdb6>\r\n    An unhandled error has occurred.\r\n    <a href class=\"reload\" b-3lez6qbdb6>Reload</a>\r\n    <a class=\"dismiss\" b-3lez6qbdb6>🗙</a></div>\r\n\r\n<script src=\"js/sidebar.js\" b-3lez6qbdb6></script>");
        }

        private bool IsGuest()
        {
            // A true invited flag on the session's user is what shows the guest-mode warning
            // during rendering.
            return session.User.IsInvited;
        }

        private void HandleMobileChanged(bool value)
        {
            // Passes the detector's flag through unchanged, so handlers attached to the session's
            // delegate learn the new mobile state.
            session.OnMobileModeChanged.Invoke(value);
        }
    }
}
