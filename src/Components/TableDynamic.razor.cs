/*
 * Code-behind that wraps a TableView. It takes the table, an edit flag and the parent's edit,
 * delete, column-save and cell-change handlers as parameters. Selection, copy, delete and refresh
 * requests are forwarded to the inner TableView through tableComponentRef.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Components;

public partial class TableDynamic: ComponentBase
{
    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    [Parameter]
    public bool AllowedEdit { get; set; }

    [Parameter]
    public Func<Model.Models.RowCellExcel, Task> OnEdit { get; set; }

    [Parameter]
    public Func<int, Task> OnDelete { get; set; }

    [Parameter]
    public Func<int, string, Task> OnSaveColumn { get; set; }

    [Parameter]
    public EventCallback<RowCellExcel> OnChangeCellValue { get; set; }

    [Parameter]
    public TableExcel table { get; set; } = new TableExcel();

    private TableView? tableComponentRef;

    public void SelectRowsDuplicated() => tableComponentRef.SelectRowsDuplicated();

    public async Task<IList<RowCellExcel>> CopyRowsSelected()
    {
        // Returns whatever rows the inner TableView reports as selected, unchanged.
        return await tableComponentRef.CopyRowsSelected();
    }

    public async Task DeleteRowsSelected()
    {
        await tableComponentRef.DeleteRowsSelected();
        // Re-renders this wrapper after the inner view removes rows, so its markup matches the
        // reduced table.
        StateHasChanged();
    }

    public async Task Refresh()
    {
       await tableComponentRef.Refresh();
    }
}
