/*
 * Code-behind for an editable column header. Setting Value to a different string notifies the
 * parent through OnChildParameterChanged, and ending an edit invokes OnSave.
 */
using Microsoft.AspNetCore.Components;

namespace Evlalix.Web.Client.Components;

public partial class HeaderColumn: ComponentBase
{
    [Parameter]
    public EventCallback<string> OnChildParameterChanged { get; set; }

    private bool IsTitleEditable { get; set; }

    private string _value { get; set; }
    [Parameter]
    public string? Value
    {
        get => _value;
        set
        {
            // Equal values return early, so re-rendering with an unchanged value raises no change
            // event.
            if (_value == value)
            {
                return;
            }
            _value = value;
            OnChildParameterChanged.InvokeAsync(value);
        }
    }

    [Parameter]
    public string? Name { get; set; }

    [Parameter]
    public Action? OnSave { get; set; }

    private void EnableEditTitle()
    {
        // Toggles rather than sets, so a second activation closes editing without calling OnSave.
        IsTitleEditable = !IsTitleEditable;
    }

    private async Task DisableEditTitle()
    {
        IsTitleEditable = false;
        OnSave?.Invoke();
    }
}
