/*
 * Renders a static testimonials section: a heading and two quotation cards stacked in one centered
 * column, with no parameters or state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Evlalix.Web.Client.Layout.PublicSite.Components
{
    public class TestimonialsSection : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // col-lg-6 spans 6 of the grid's 12 columns, so on large screens the single column
            // takes half the row and justify-content-center centers it. The first card's mb-4
            // spaces it from the second, which has no bottom margin. Both cards repeat the same
            // quote-icon layout, so a change to that layout has to be made in both.
            builder.AddMarkupContent(0, "<section class=\"py-5 border-bottom\"><div class=\"container px-5 my-5 px-5\"><div class=\"text-center mb-5\"><h2 class=\"fw-bolder\">Customer testimonials</h2>\r\n            <p class=\"lead mb-0\">Our customers love working with us</p></div>\r\n        <div class=\"row gx-5 justify-content-center\"><div class=\"col-lg-6\"><div class=\"card mb-4\"><div class=\"card-body p-4\"><div class=\"d-flex\"><div class=\"flex-shrink-0\"><i class=\"bi bi-chat-right-quote-fill text-primary fs-1\"></i></div>\r\n                            <div class=\"ms-4\"><p class=\"mb-1\">Thank you for putting together such a great product. We loved working with you and the whole team, and we will be recommending you to others!</p>\r\n                                <div class=\"small text-muted\">- Client Name, Location</div></div></div></div></div>\r\n                \r\n                <div class=\"card\"><div class=\"card-body p-4\"><div class=\"d-flex\"><div class=\"flex-shrink-0\"><i class=\"bi bi-chat-right-quote-fill text-primary fs-1\"></i></div>\r\n                            <div class=\"ms-4\"><p class=\"mb-1\">The whole team was a huge help with putting things together for our company and brand. We will be hiring them again in the near future for additional work!</p>\r\n                                <div class=\"small text-muted\">- Client Name, Location</div></div></div></div></div></div></div></div></section>");
        }
    }
}
