/*
 * Blazor code-behind for editing one spreadsheet cell. It flags whether the cell's text fits the
 * cell's declared type under the given culture, checking once at initialization and again on blur,
 * and passes edited text to the parent through ValueChanged.
 */
using Microsoft.AspNetCore.Components;
using Evlalix.Model;
using Evlalix.Model.Interfaces;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Components;

public partial class CellEdit: ComponentBase
{
    [Parameter]
    public CellExcel? Item { get; set; }

    [Parameter]
    public IList<string>? UniqueValues { get; set; }

    [Parameter]
    public string? Culture { get; set; }

    [Parameter]
    public EventCallback<string> ValueChanged { get; set; }

    private bool _typeIsWrong = false;

    private void OnBlurCellText()
    {
        _typeIsWrong = !Util.CheckTypes(Item.CellType, Item.ValueAsString, Culture);
        // The flag changed outside an event callback, so a re-render is requested to show or hide
        // the type warning.
        StateHasChanged();
    }

    private async Task UpdateChildParameter(string value)
    {
        await ValueChanged.InvokeAsync(value);
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        _typeIsWrong = !Util.CheckTypes(Item.CellType, Item.ValueAsString, Culture);
    }
}
