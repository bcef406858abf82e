/*
 * Error boundary that shows its children until an exception is caught. It then shows the caller's
 * ErrorContent, a session-expired component for ExceptionTokenNull, or its own alert panel.
 * OnErrorAsync forces a full reload at the app root for a token error. Any other error is logged
 * through IAppLogger, queued in receivedExceptions, and saved through the AWS service with the
 * Ticket the logger returned, if there is one. The panel turns queued exceptions into snackbars.
 * Try Again clears the queue and calls Recover after a short delay, so the children render again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Evlalix.Model.Exceptions;
using Evlalix.Model.Interfaces;
using Evlalix.Web.Client.Components.Error.Session;

namespace Evlalix.Web.Client.Components.Error.General;

public class CustomErrorBoundary : ErrorBoundaryBase
{
    [Inject]
    private NavigationManager? navigation { get; set; }
    [Inject]
    private IAWSService? _aws { get; set; }
    [Inject]
    private IAppLogger? logger { get; set; }

    [Inject]
    private ISnackbar Snackbar { get; set; }

    private List<Exception> receivedExceptions = new List<Exception>();

    private Model.Exceptions.UserException userException;

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // ErrorBoundaryBase sets CurrentException when a child throws, and Recover clears it
        // again.
        if (CurrentException == null)
        {
            __builder.AddContent(0, ChildContent);
        }
        else if (ErrorContent != null)
        {
            // ErrorContent, when supplied, wins over both built-in views, token errors included.
            __builder.AddContent(1, ErrorContent(CurrentException));
        }
        else
        {
            // A token error gets the session-expired view instead of the alert.
            if (CurrentException is ExceptionTokenNull)
            {
                __builder.OpenComponent<ErrorSessionExpired>(2);
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenElement(3, "div");
                __builder.AddAttribute(4, "class", "alert alert-danger");
                __builder.AddAttribute(5, "role", "alert");
                __builder.AddAttribute(6, "aria-live", "assertive");
                __builder.AddMarkupContent(7, "<h4 class=\"alert-heading\">Unexpected Error</h4>\r\n            ");
                __builder.AddMarkupContent(8, "<p>We have encountered an unexpected error. Our team has been notified and is working to resolve the issue. In the meantime, you can try the following:</p>");

                // Holds the result of the last OnErrorAsync call, so the line appears only when
                // that error was logged.
                if (userException != null)
                {
                    __builder.OpenElement(9, "p");
                    __builder.AddContent(10, "Additionally, we have assigned a ticket to follow up on this: ");
                    __builder.AddContent(11, userException.Ticket);
                    __builder.CloseElement();
                }

                __builder.AddMarkupContent(12, "<ul><li>Reload the page to see if the issue is resolved.</li>\r\n                <li>If the issue persists, please contact our support team for further assistance.</li></ul>\r\n            ");
                __builder.OpenElement(13, "button");
                __builder.AddAttribute(14, "class", "btn btn-danger");
                // Try Again runs HandleRecover instead of calling Recover directly.
                __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(15, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, HandleRecover));
                __builder.AddContent(16, "Try Again");
                __builder.CloseElement();
                __builder.AddMarkupContent(17, "\r\n            ");
                __builder.AddMarkupContent(18, "<p class=\"mt-3\">We apologize for any inconvenience this may cause and appreciate your patience.</p>");
                __builder.CloseElement();

                // Each collected exception gets one snackbar; the list is emptied so that a later
                // render of the panel does not add it again.
                foreach (Exception e in receivedExceptions)
                {
                    Snackbar.Add(e.Message, Severity.Error);
                }
                receivedExceptions.Clear();
            }
        }
    }

    /// <inheritdoc />
    protected override async Task OnErrorAsync(Exception exception)
    {
        if (exception is ExceptionTokenNull)
        {
            // forceLoad makes the browser load the root page in full instead of using client-side
            // routing.
            navigation!.NavigateTo("", forceLoad: true);
        }
        else
        {
            try
            {
                // The logger's returned object supplies the Ticket that is shown in the panel and
                // saved with the activity data.
                userException = await logger!.Error(exception);
            }
            catch (Exception ex)
            {
                // No ticket for this error, so an earlier error's ticket is neither shown nor saved.
                userException = null;
                Console.WriteLine("Error when it tries to log the exception");
            }
            // Kept until the error panel shows it as a snackbar.
            receivedExceptions.Add(exception);
            // Runs even when logging failed; the Ticket is then null.
            await _aws!.SaveUserActivityExceptionData(exception, userException?.Ticket);
        }
    }

    private void HandleRecover()
    {
        // Cleared first, so messages queued before recovery do not show as snackbars on a later
        // error panel.
        receivedExceptions.Clear();

        // InvokeAsync runs the work on the renderer's context, where Recover has to be called. The
        // task is not awaited, so the click handler returns at once.
        InvokeAsync(async () =>
        {
            // Recover runs only after a 100 ms pause.
            await Task.Delay(100);
            Recover();
        });
    }
}
