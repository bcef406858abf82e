using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Evlalix.Interfaces;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Layout.PublicSite.Components
{
    public class FooterSection : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "footer");
            builder.AddAttribute(1, "class", "text-center text-lg-start text-white pb-5");
            builder.AddAttribute(2, "style", "background-color: #1c2331");
            // Icon strip in which every icon links to the same-page template anchor.
            builder.AddMarkupContent(3, "<section class=\"d-flex justify-content-between p-4\" style=\"background-color: #6351ce\"><div class=\"me-5\"><span>Application Scenarios</span></div>\r\n            \r\n            \r\n            <div><a href=\"#template\" class=\"text-white me-4\"><i class=\"bi bi-telephone\"></i></a>\r\n            <a href=\"#template\" class=\"text-white me-4\"><i class=\"bi bi-currency-dollar\"></i></a>\r\n            <a href=\"#template\" class=\"text-white me-4\"><i class=\"bi bi-calculator\"></i></a>\r\n            <a href=\"#template\" class=\"text-white me-4\"><i class=\"bi bi-person\"></i></a>\r\n            <a href=\"#template\" class=\"text-white me-4\"><i class=\"bi bi-palette\"></i></a></div></section>\r\n      \r\n        \r\n        ");
            builder.OpenElement(4, "section");
            builder.AddAttribute(5, "class");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "container text-center text-md-start mt-5");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row mt-3");
            builder.AddMarkupContent(10, "<div class=\"col-md-3 col-lg-4 col-xl-3 mx-auto mb-4\"><h6 class=\"text-uppercase fw-bold\">Evlalix.App</h6>\r\n                        <hr class=\"mb-4 mt-0 d-inline-block mx-auto\" style=\"width: 60px; background-color: #7c4dff; height: 2px\">\r\n                        <p>\r\n                        Evlalix.App is the ultimate solution for consolidating all your Excel or Calc sheets in one place, offering a wide array of powerful features. We encourage you to take a moment to explore and test its capabilities.\r\n                        </p></div>\r\n                    \r\n                    \r\n                    ");
            builder.AddMarkupContent(11, "<div class=\"col-md-2 col-lg-2 col-xl-2 mx-auto mb-4\"><h6 class=\"text-uppercase fw-bold\">Templates</h6>\r\n                        <hr class=\"mb-4 mt-0 d-inline-block mx-auto\" style=\"width: 60px; background-color: #7c4dff; height: 2px\">\r\n                        <p><a href=\"#template\" class=\"text-white\">Bank Movements Validation</a></p>\r\n                        <p><a href=\"#template\" class=\"text-white\">Expenses/Budget Management</a></p>\r\n                        <p><a href=\"#template\" class=\"text-white\">Job Applications</a></p>\r\n                        <p><a href=\"#template\" class=\"text-white\">Personal Projects/Hobbies</a></p>\r\n                    <p><a href=\"#template\" class=\"text-white\">Client Contact Tracker</a></p></div>\r\n                    \r\n                    \r\n                    ");

            // Useful links
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "col-md-3 col-lg-2 col-xl-2 mx-auto mb-4");
            builder.AddMarkupContent(14, "<h6 class=\"text-uppercase fw-bold\">Useful links</h6>\r\n                        <hr class=\"mb-4 mt-0 d-inline-block mx-auto\" style=\"width: 60px; background-color: #7c4dff; height: 2px\">\r\n                    ");
            // Relative hrefs resolve against the document's base address, so this link and the
            // next lead to app routes. The support link after them leaves the site.
            builder.AddMarkupContent(15, "<p><a href=\"PrivacyPolicy\" class=\"text-white\">Privacy Policy</a></p>\r\n                               ");
            builder.AddMarkupContent(16, "<p><a href=\"TermsService\" class=\"text-white\">Terms of Services</a></p>\r\n                        ");
            builder.AddMarkupContent(17, "<p><a href=\"https://buymeacoffee.com/exampleapp\" class=\"text-white\">Support Us</a></p>\r\n                        ");
            // Built frame by frame rather than as markup, because markup content cannot carry an
            // event handler.
            builder.OpenElement(18, "p");
            builder.OpenElement(19, "a");
            builder.AddAttribute(20, "href", "#");
            // Stops the browser from following the "#" href. Otherwise the address would also
            // change to a bare hash alongside the navigation done in GoAsInvited.
            builder.AddEventPreventDefaultAttribute(21, "onclick", true);
            // Because the receiver is this component, it re-renders after the handler returns.
            builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GoAsInvited));
            builder.AddAttribute(23, "class", "text-white");
            builder.AddContent(24, "Let's Have a Look");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(25, "\r\n                        ");
            builder.AddMarkupContent(26, "<p><a href=\"#contact\" class=\"text-white\">Feedback</a></p>");
            // Closes the useful-links column opened with sequence 12.
            builder.CloseElement();

            builder.AddMarkupContent(27, "\r\n                    \r\n                    \r\n                    ");
            builder.AddMarkupContent(28, "<div class=\"col-md-4 col-lg-3 col-xl-3 mx-auto mb-md-0 mb-4\"><h6 class=\"text-uppercase fw-bold\">Info</h6>\r\n                        <hr class=\"mb-4 mt-0 d-inline-block mx-auto\" style=\"width: 60px; background-color: #7c4dff; height: 2px\">\r\n                        <p><i class=\"fas fa-home mr-3\"></i>From Barcelona</p>\r\n                        <p><i class=\"fas fa-envelope mr-3\"></i> info@product.example</p></div>");
            // These three close the row, the container div and the inner section, in that order.
            // The footer element itself closes last.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(29, "\r\n        \r\n        \r\n        ");
            builder.AddMarkupContent(30, "<div class=\"text-center p-3\" style=\"background-color: rgba(0, 0, 0, 0.2); position: absolute; width: 100%;\">\r\n            © 2024 Copyright:\r\n            <a class=\"text-white\" href=\"https://product.example\">Evlalix.app</a></div>");
            builder.CloseElement();
        }

        private void GoAsInvited()
        {
            // The session user is set before navigating, so it is stored before the route change
            // begins.
            session.SetUser(User.Invited());
            // A relative URI, resolved against the app's base address rather than the current
            // page.
            navigation.NavigateTo("dashboard");
        }

        /// <summary>
        /// Both services are injected before the first render, and GoAsInvited is the only member
        /// of this class that uses them.
        /// </summary>
        [Inject] private ISessionSingletonService session { get; set; } = null!;
        [Inject] private NavigationManager navigation { get; set; } = null!;
    }
}
