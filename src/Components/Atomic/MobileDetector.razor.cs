/*
 * Tells its parent whether the browser counts as mobile. On initialization it hands a .NET
 * reference to a JS resize handler, reads the current state and raises OnMobileChanged; after
 * that, the JS side calls SetIsMobile. It renders nothing, and Dispose releases both the .NET
 * reference and the JS object.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Evlalix.Web.Client.Components.Atomic;

public class MobileDetector: ComponentBase, IDisposable
{
    [Inject] 
    private IJSRuntime JSRuntime { get; set; } = default!;

    [Parameter]
    public EventCallback<bool> OnMobileChanged { get; set; }

    private DotNetObjectReference<MobileDetector> _dotNetRef;

    private IJSObjectReference _resizeObserver;

    private bool isMobile = false;

    /// <inheritdoc />
    protected override async Task OnInitializedAsync()
    {
        // Created before initialize is called, because that call receives it so JS can invoke
        // SetIsMobile later.
        _dotNetRef = DotNetObjectReference.Create(this);

        _resizeObserver = await JSRuntime.InvokeAsync<IJSObjectReference>(
            "resizeHandler.initialize",
            _dotNetRef
        );

        isMobile = await JSRuntime.InvokeAsync<bool>("resizeHandler.isMobile");
        await OnMobileChanged.InvokeAsync(isMobile);
    }

    [JSInvokable]
    public async Task SetIsMobile(bool value)
    {
        // Only a real change is passed on, so repeated reports of the same state raise no event.
        if (isMobile != value)
        {
            isMobile = value;
            await OnMobileChanged.InvokeAsync(isMobile);
        }
    }

    public void Dispose()
    {
        _dotNetRef?.Dispose();
        // The JS dispose call is started without being awaited, because Dispose is synchronous;
        // the reference to the JS object is released after it.
        _resizeObserver?.InvokeVoidAsync("dispose").AsTask().ConfigureAwait(false);
        _resizeObserver?.DisposeAsync();
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
    }
}
