/*
 * Checks the signed-in shell around the pages: the sidebar menu that opens and closes, the browser
 * details stored on the session user, the avatar in mobile mode, logout, the redirect home for a
 * signed-out visitor, and the sign-in callback that compares its state with the value read from
 * localStorage through JS interop.
 */
using Bunit;
using Evlalix.Backend;
using Evlalix.Model.Exceptions;
using Evlalix.Model.Interfaces;
using Xunit;

namespace Evlalix.Web.Client.Tests;

public class ShellTests : AppTestContext
{
    [Fact]
    public void SignedInShellShowsMenusClientInfoAndLogsOut()
    {
        SignIn();
        var app = Open("dashboard");

        app.WaitForAssertion(() => Assert.Contains("Dashboard", app.Markup));
        // The upload link is absent until the first dropdown is opened, and a second click closes
        // it again.
        Assert.DoesNotContain("design/upload\"", app.Find("div.sidebar").InnerHtml);
        app.FindAll("a.nav-link.dropdown-toggle")[0].Click();
        Assert.NotNull(app.Find("a[href='design/upload']"));
        app.FindAll("a.nav-link.dropdown-toggle")[0].Click();
        Assert.Empty(app.FindAll("a[href='design/upload'].nav-link"));

        // The languages load after the first render, and no render follows that could be waited for.
        Assert.True(SpinWait.SpinUntil(() => Session.User.Agent.Languages.Contains("fr-FR"), TimeSpan.FromSeconds(10)));
        Assert.Equal("TestBrowser/1.0", Session.User.Agent.UserAgent);
        Assert.Equal("Linux", Session.User.Agent.Platform);
        Assert.Contains("es-ES", Session.User.Agent.Languages);
        Assert.Equal("es-ES", Session.User.CultureDefault);

        // Logout sits in the user dropdown; afterwards the user is no longer authenticated and the
        // app is at the root.
        app.Find("button.dropdown-toggle").Click();
        app.Find("a.dropdown-item").Click();
        Assert.False(Session.User.IsAuthtenticated);
        Assert.Equal("http://localhost/", Navigation.Uri);
    }

    [Fact]
    public void MobileModeShowsTheAvatarInsteadOfTheName()
    {
        SignIn();
        var app = Open("dashboard");
        app.WaitForAssertion(() => Assert.Contains("Ana", app.Find("button.dropdown-toggle").TextContent));

        app.InvokeAsync(() => Session.OnMobileModeChanged(true));

        Assert.NotNull(app.Find("button.dropdown-toggle img"));
    }

    [Fact]
    public void SignedOutVisitorIsSentHome()
    {
        Open("dashboard");

        Assert.Equal("http://localhost/", Navigation.Uri);
    }

    [Fact]
    public void SigninCallbackWithTheStoredStateRecordsTheCode()
    {
        JSInterop.Setup<string>("localStorage.getItem", "oauth_state").SetResult("s1");

        Open("signin-google?code=c1&state=s1");

        // The code and the callback address without its query are kept on the login before the app
        // navigates to the dashboard.
        Assert.Equal("c1", Session.User.Login.Code);
        Assert.Equal("http://localhost/signin-google", Session.User.Login.Redirect);
        Assert.Contains(Navigation.History, entry => entry.Uri == "dashboard");
    }

    [Fact]
    public void SigninCallbackWithAnotherStateRaisesInvalidState()
    {
        JSInterop.Setup<string>("localStorage.getItem", "oauth_state").SetResult("s1");

        var app = Open("signin-google?code=c1&state=forged");

        app.WaitForAssertion(() => Assert.Contains("Unexpected Error", app.Markup));
        // A state that does not match is recorded as ExceptionInvalidStateParameter and shown in
        // the error panel, and no code is kept.
        Assert.IsType<ExceptionInvalidStateParameter>(Service<IAWSService>() is AWSService aws ? aws.Records.Single().Exception : null);
        Assert.Null(Session.User.Login.Code);
    }
}
