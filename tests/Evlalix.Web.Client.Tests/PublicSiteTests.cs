/*
 * Renders the whole app at the public landing page and checks its sections, the contact form and
 * the guest entry. SendContact fills the four contact fields and submits the form. The tests then
 * read what the feedback service double received, swap in a failing feedback service to see the
 * typed text kept, submit an empty form for the validation messages, and follow the footer's guest
 * link to the dashboard.
 */
using Bunit;
using Evlalix.Backend;
using Evlalix.Model.Interfaces.Feedback;
using Xunit;

namespace Evlalix.Web.Client.Tests;

public class PublicSiteTests : AppTestContext
{
    [Fact]
    public void HomePageShowsEverySection()
    {
        var app = Open("");

        Assert.Contains("Transform Your Data", app.Find("header").TextContent);
        Assert.NotNull(app.Find("#features"));
        Assert.NotNull(app.Find("#getstarted img[src='assets/gdrive.png']"));
        Assert.Contains("Pay as you grow", app.Markup);
        Assert.Contains("Customer testimonials", app.Markup);
        Assert.NotNull(app.Find("#contact form"));
        Assert.NotNull(app.Find("footer"));
        // No sidebar here shows that a visitor does not get the signed-in shell.
        Assert.Empty(app.FindAll("div.sidebar"));
    }

    private static void SendContact(IRenderedComponent<App> app)
    {
        app.Find("#name").Change("Ana");
        app.Find("#email").Change("ana@example.org");
        app.Find("#phone").Change("555 1234");
        app.Find("#message").Change("Hello");
        app.Find("#contact form").Submit();
    }

    [Fact]
    public void ContactFormSendsThanksAndClears()
    {
        var app = Open("");

        SendContact(app);

        var sent = ((FeedbackService)Service<IFeedbackService>()).Contacts.Single();
        Assert.Equal(("Ana", "ana@example.org", "555 1234", "Hello"), (sent.Name, sent.Email, sent.Phone, sent.Message));
        Assert.Contains("Thank you for your feedback, Ana!", app.Find("#contact .alert-success").TextContent);
        // A missing value attribute is read as empty, since a cleared input may render without
        // one.
        Assert.Equal("", app.Find("#name").GetAttribute("value") ?? "");
    }

    [Fact]
    public void UnsentContactFormKeepsItsTextAndGivesNoThanks()
    {
        Failing<IFeedbackService>();
        var app = Open("");

        SendContact(app);

        // A failed send shows neither validation errors nor thanks, and the name field keeps what
        // was typed.
        Assert.Empty(app.FindAll("#contact .validation-errors"));
        Assert.Empty(app.FindAll("#contact .alert-success"));
        Assert.Equal("Ana", app.Find("#name").GetAttribute("value"));
    }

    [Fact]
    public void EmptyContactFormShowsMessagesAndSendsNothing()
    {
        var app = Open("");

        app.Find("#contact form").Submit();

        Assert.Contains("Please enter your name.", app.Find("#contact .validation-errors").TextContent);
        Assert.Contains("Please enter your email.", app.Markup);
        Assert.Empty(((FeedbackService)Service<IFeedbackService>()).Contacts);
        Assert.Empty(app.FindAll("#contact .alert-success"));
    }

    [Fact]
    public void GuestEntryOpensTheDashboardWithTheGuestBanner()
    {
        var app = Open("");

        app.FindAll("footer a").Single(a => a.TextContent == "Let's Have a Look").Click();

        // The guest link marks the session user as invited and navigates to the dashboard.
        Assert.True(Session.User.IsInvited);
        Assert.Equal("http://localhost/dashboard", Navigation.Uri);
        app.WaitForAssertion(() => Assert.Contains("you are in guest mode", app.Find("div.alert-warning").TextContent));
        Assert.Contains("Guest", app.Find("button.dropdown-toggle").TextContent);
    }
}
