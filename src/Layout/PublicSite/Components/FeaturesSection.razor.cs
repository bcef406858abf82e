/*
 * Renders the static features band of the public site: three equal columns, each with an icon, a
 * heading, two paragraphs and a guest link. It has no parameters, state or injected services, so
 * every render produces identical output.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Evlalix.Web.Client.Layout.PublicSite.Components
{
    public class FeaturesSection : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The whole section is a single markup frame, so the renderer compares it as one
            // string and does not diff inside it. The id "features" lets in-page links scroll
            // here. Each "Take a look as Guest" link only jumps to the template anchor on the same
            // page; none of them runs any code, unlike the footer's guest link.
            builder.AddMarkupContent(0, "<section class=\"py-5 border-bottom\" id=\"features\"><div class=\"container px-5 my-5\"><div class=\"row gx-5\"><div class=\"col-lg-4 mb-5 mb-lg-0\"><div class=\"feature bg-primary bg-gradient text-white rounded-3 mb-3 d-flex justify-content-center align-items-center\"><i class=\"bi bi-cloud-arrow-up fs-3\"></i></div>\r\n                <h2 class=\"h4 fw-bolder\">Easy Data Upload/Download and Conversion</h2>\r\n                <p>Conveniently upload and download your data tables directly into Evlalix. Convert Excel data into functional applications effortlessly.</p>\r\n                <p>Transform detailed spreadsheets into interactive apps with ease. No programming skills required!</p>\r\n                <a class=\"text-decoration-none\" href=\"#template\">Take a look as Guest <i class=\"bi bi-arrow-right\"></i></a></div>\r\n            <div class=\"col-lg-4 mb-5 mb-lg-0\"><div class=\"feature bg-primary bg-gradient text-white rounded-3 mb-3 d-flex justify-content-center align-items-center\"><i class=\"bi bi-gear fs-3\"></i></div>\r\n                <h2 class=\"h4 fw-bolder\">Customizable App Creation</h2>\r\n                <p>Customize apps by defining data types and extending data capabilities. Tailor applications to enhance efficiency and effectiveness.</p>\r\n                <p>Create apps that fit unique needs. Track milestones, manage customer data, or analyze financial metrics effortlessly.</p>\r\n                <a class=\"text-decoration-none\" href=\"#template\">Take a look as Guest <i class=\"bi bi-arrow-right\"></i></a></div>\r\n            <div class=\"col-lg-4\"><div class=\"feature bg-primary bg-gradient text-white rounded-3 mb-3 d-flex justify-content-center align-items-center\"><i class=\"bi bi-bar-chart-steps fs-3\"></i></div>\r\n                <h2 class=\"h4 fw-bolder\">Order, Filter, Analyze Your Data with Powerful Tools</h2>\r\n                <p>Organize, filter, and analyze data easily with intuitive tools. Gain insights and make informed decisions faster.</p>\r\n                <p>Effortlessly manage and explore data. Filter and sort information to uncover trends and make strategic decisions confidently.</p>\r\n                <a class=\"text-decoration-none\" href=\"#template\">Take a look as Guest <i class=\"bi bi-arrow-right\"></i></a></div></div></div></section>");
        }
    }
}
