/*
 * Renders a bottom navigation bar with three icon links, to the dashboard, design upload and
 * design columns pages, as one static block of markup with no parameters or state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Evlalix.Web.Client.Layout.PrivateSite.Components
{
    public class NavMenuMobile : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The Home link always carries the active class because nothing here looks at the
            // current route, so the highlight does not move when another link is followed.
            builder.AddMarkupContent(0, "<div class=\"bottom-bar\"><ul class=\"custom-nav\"><li class=\"custom-nav-item\"><a class=\"custom-nav-link active\" href=\"dashboard\"><i class=\"bi bi-house\"></i>\r\n                <span>Home</span></a></li>\r\n        <li class=\"custom-nav-item\"><a class=\"custom-nav-link\" href=\"design/upload\"><i class=\"bi bi-upload\"></i>\r\n                <span>Upload</span></a></li>\r\n        <li class=\"custom-nav-item\"><a class=\"custom-nav-link\" href=\"design/columns\"><i class=\"bi bi-gear\"></i>\r\n                <span>Settings</span></a></li></ul></div>");
        }
    }
}
