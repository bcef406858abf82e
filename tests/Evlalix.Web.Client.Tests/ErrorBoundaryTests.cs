/*
 * Checks how the client reacts when a page throws. Uploading a file that is not a workbook makes
 * the upload page fail. The tests expect the unexpected-error panel, one recorded error whose
 * ticket text appears in the panel, and a button that brings the upload input back. With a failing
 * logger the panel still shows, but no ticket is given. A component that throws ExceptionTokenNull
 * while initialising, rendered inside CustomErrorBoundary, must show the session-expired screen
 * and move to the site root, while opening the session-expired page directly shows the same screen
 * and stays there.
 */
using Bunit;
using Evlalix.Backend;
using Evlalix.Model.Exceptions;
using Evlalix.Model.Interfaces;
using Evlalix.Web.Client.Components.Error.General;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Xunit;

namespace Evlalix.Web.Client.Tests;

public class ErrorBoundaryTests : AppTestContext
{
    [Fact]
    public void PageErrorShowsTheTicketRecordsItAndRecovers()
    {
        SignIn();
        var app = Open("design/upload");
        app.WaitForAssertion(() => app.Find("input[type=file]"));

        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("not a workbook", "broken.xlsx"));

        app.WaitForAssertion(() => Assert.Contains("Unexpected Error", app.Markup));
        // Single also asserts that the failed upload produced exactly one record.
        var record = ((AWSService)Service<IAWSService>()).Records.Single();
        Assert.Contains(record.Ticket, app.Markup);
        // The sidebar still shows Logout, so the error replaced only the page content and not the
        // signed-in shell.
        Assert.Contains("Logout", app.Find("div.sidebar").TextContent);

        app.Find("button.btn-danger").Click();
        app.WaitForAssertion(() => Assert.DoesNotContain("Unexpected Error", app.Markup));
        Assert.NotNull(app.Find("input[type=file]"));
    }

    [Fact]
    public void FailedLoggingStillShowsThePanelWithoutAnOldTicket()
    {
        Failing<IAppLogger>();
        SignIn();
        var app = Open("design/upload");
        app.WaitForAssertion(() => app.Find("input[type=file]"));

        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("not a workbook", "broken.xlsx"));

        app.WaitForAssertion(() => Assert.Contains("Unexpected Error", app.Markup));
        Assert.DoesNotContain("assigned a ticket", app.Markup);
        Assert.Null(((AWSService)Service<IAWSService>()).Records.Single().Ticket);
    }

    [Fact]
    public void ExpiredTokenShowsTheSessionExpiredScreen()
    {
        var boundary = Render<CustomErrorBoundary>(ps => ps.AddChildContent<ThrowsTokenNull>());

        Assert.Contains("Your session has expired", boundary.Markup);
        Assert.Equal("http://localhost/", Navigation.Uri);
    }

    [Fact]
    public void SessionExpiredPageShowsTheSameScreenToASignedOutVisitor()
    {
        var app = Open("session-expired");

        Assert.Contains("Your session has expired", app.Markup);
        Assert.Equal("http://localhost/session-expired", Navigation.Uri);
    }

    private class ThrowsTokenNull : ComponentBase
    {
        protected override void OnInitialized() => throw new ExceptionTokenNull();

        protected override void BuildRenderTree(RenderTreeBuilder builder) { }
    }
}
