/*
 * Renders the public getting-started section as a single static markup block. It shows a heading
 * and four cards: three numbered steps (signing in with a Google account, with data kept in Google
 * Drive; uploading an Excel file; previewing and editing), then a closing card on customizing
 * columns. It takes no parameters and holds no state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Evlalix.Web.Client.Layout.PublicSite.Components
{
    public class StepsSection : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each card column is col-lg-4, so three cards fill the 12-column row on large screens
            // (3 × 4 = 12) and the fourth wraps to a second row, where justify-content-center
            // centers it. The d-flex columns with flex-fill cards make cards in a row the same
            // height. The first card uses an image while the others use icon fonts. The sign-up
            // link opens a new tab with noopener and noreferrer, so the new page gets no handle to
            // this one and no referrer. As a single markup frame, the section is compared as one
            // unit on re-render.
            builder.AddMarkupContent(0, "<section class=\"py-5 bg-light\" id=\"getstarted\" style=\"padding-left:4px\"><div class=\"text-center mb-5\"><h2 class=\"fw-bolder\">Get Started in 3 Easy Steps</h2>\r\n        <p class=\"lead mb-0\">Follow these simple steps to maximize your experience with Evlalix:</p></div>\r\n    <div class=\"row gx-5 justify-content-center\"><div class=\"col-lg-4 d-flex\"><div class=\"card mb-4 flex-fill\"><div class=\"card-body p-4\"><div class=\"d-flex\"><div class=\"flex-shrink-0\"><img style=\"width:50px\" src=\"assets/gdrive.png\"></div>\r\n<div class=\"ms-4\"><h5 class=\"card-title\">Step 1: Login with Your Google Account</h5>\r\n    <p class=\"card-text\">Login securely with your Google account to get started. All data will be stored in your Google Drive for easy access and management.</p>\r\n    <p>If you don't have a Google account, you can easily create one <a href=\"https://accounts.google.com/signup\" target=\"_blank\" rel=\"noopener noreferrer\">here</a>.</p></div></div></div></div></div>\r\n        \r\n        <div class=\"col-lg-4 d-flex\"><div class=\"card mb-4 flex-fill\"><div class=\"card-body p-4\"><div class=\"d-flex\"><div class=\"flex-shrink-0\"><i class=\"bi bi-cloud-arrow-up text-primary fs-1\"></i></div>\r\n                        <div class=\"ms-4\"><h5 class=\"card-title\">Step 2: Upload Your Excel</h5>\r\n                            <p class=\"card-text\">Import or upload your Excel file. You can download our template for easy formatting.</p></div></div></div></div></div>\r\n\r\n        \r\n        <div class=\"col-lg-4 d-flex\"><div class=\"card mb-4 flex-fill\"><div class=\"card-body p-4\"><div class=\"d-flex\"><div class=\"flex-shrink-0\"><i class=\"bi bi-link-45deg text-primary fs-1\"></i></div>\r\n                        <div class=\"ms-4\"><h5 class=\"card-title\">Step 3: Preview and Edit</h5>\r\n                            <p class=\"card-text\">View your data in the app. Easily edit and check how it appears.</p></div></div></div></div></div>\r\n\r\n        \r\n        <div class=\"col-lg-4 d-flex\"><div class=\"card mb-4 flex-fill\"><div class=\"card-body p-4\"><div class=\"d-flex\"><div class=\"flex-shrink-0\"><i class=\"bi bi-columns-gap text-primary fs-1\"></i></div>\r\n                        <div class=\"ms-4\"><h5 class=\"card-title\">And then: Customize Columns</h5>\r\n                            <p class=\"card-text\">Tailor your columns: add, remove, or set types (text, number, date) as needed.</p></div></div></div></div></div></div></section>");

        }
    }
}
