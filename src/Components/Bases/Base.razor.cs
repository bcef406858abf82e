/*
 * Page base that sends users who are not authenticated to the app root when it is initialized, and
 * keeps an InProgress flag for derived components.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Interfaces;

namespace Evlalix.Web.Client.Components.Bases;

public class Base: ComponentBase
{
    [Inject]
    private NavigationManager NavigationManager { get; set; } = default!;
    [Inject]
    private ISessionSingletonService session { get; set; } = default!;
    protected bool InProgress { get; set; } = false;

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
    }

    protected void StartProcess()
    {
        InProgress = true;
        // Renders at once, so the flag is shown before the caller's next work starts.
        StateHasChanged();
    }

    protected void EndProcess()
    {
        // Unlike StartProcess, this asks for no render; the cleared flag appears on the next
        // render.
        InProgress = false;
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        if (!session.User.IsAuthtenticated)
        {
            NavigationManager.NavigateTo("");
        }
    }
}
