/*
 * Renders the fixed dark hero header of the public site as one markup block, with no state,
 * parameters or services.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Evlalix.Web.Client.Layout.PublicSite.Components
{
    public class HeaderLink: ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Both buttons are plain anchors that jump to the template and getstarted ids, so they
            // scroll only if elements with those ids are on the page.
            builder.AddMarkupContent(0, "<header class=\"bg-dark py-5\"><div class=\"container px-5\"><div class=\"row gx-5 justify-content-center\"><div class=\"col-lg-6\"><div class=\"text-center my-5\"><h1 class=\"display-5 fw-bolder text-white mb-2\">Evlalix: Transform Your Data into Custom Applications</h1>\r\n                    <p class=\"lead text-white-50 mb-4\">\r\n                        Welcome to Evlalix! Easily transform your data into dynamic applications. Use Evlalix to quickly convert Excel data into powerful apps for seamless data management and efficient interaction\r\n                    </p>\r\n                    <div class=\"d-grid gap-3 d-sm-flex justify-content-sm-center\"><a class=\"btn btn-primary btn-lg px-4 me-sm-3\" href=\"#template\">Let's Explore as Guest</a>\r\n                        \r\n                         <a class=\"btn btn-outline-light btn-lg px-4\" href=\"#getstarted\">Learn More</a></div></div></div></div></div></header>");
        }
    }
}
