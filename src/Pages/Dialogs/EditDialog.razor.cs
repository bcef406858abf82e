/*
 * Edits one row of a table. For each column it renders a CellEdit for the matching cell of
 * RowExcel and offers that column's distinct existing values as choices. Value changes are written
 * onto the cell objects themselves, so Save receives the same RowExcel already changed, while
 * Close only calls Cancel.
 */
namespace Evlalix.Web.Client.Pages.Dialogs;

using BlazorBootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evlalix.Model.Models;
using Evlalix.Web.Client.Components;

[Authorize]
public class EditDialog : ComponentBase
{
    [Parameter]
    public RowCellExcel RowExcel { get; set; }

    [Parameter]
    public Func<RowCellExcel, Task> Save { get; set; }

    [Parameter]
    public Func<Task> Cancel { get; set; }

    [Parameter]
    public TableExcel TableExcel { get; set; }

    private IDictionary<string, PendingChangeRow> pendingChanges = new Dictionary<string, PendingChangeRow>();
    public IDictionary<string, string> Values = new Dictionary<string, string>();

    private Modal modal = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Cells are read by column index, so RowExcel must hold at least as many cells as
        // TableExcel has columns; a shorter row throws at the first missing index.
        for (int i = 0; i < TableExcel.Columns.Count; i++)
        {
            var item = RowExcel.Cells[i];
            builder.OpenComponent<CellEdit>(0);
            builder.AddComponentParameter(1, "Item", item);
            // The choices are looked up by the cell's name and rebuilt on every render.
            builder.AddComponentParameter(2, "UniqueValues", UniqueValues(item.Name));
            builder.AddComponentParameter(3, "Culture", TableExcel.DefaultCulture);
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => ValueChanged(item, value)));
            builder.CloseComponent();
        }
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "float-end");
        builder.OpenComponent<Button>(7);
        builder.AddComponentParameter(8, "Color", ButtonColor.Secondary);
        builder.AddComponentParameter(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(11, "Close")));
        builder.CloseComponent();
        builder.AddMarkupContent(12, "\r\n    ");
        builder.OpenComponent<Button>(13);
        builder.AddComponentParameter(14, "Color", ButtonColor.Primary);
        builder.AddComponentParameter(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveItem));
        builder.AddAttribute(16, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(17, "Save changes")));
        builder.CloseComponent();
        builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
    }

    /// <summary>
    /// A change is stored only in the cell's PreviuosValue and is not sent anywhere else.
    /// </summary>
    private void ValueChanged(CellExcel cell, string currentValue)
    {
        cell.PreviuosValue = currentValue;
    }

    private IList<string> UniqueValues(string name)
    {
        // Only the Value strings of the table's unique values are kept for the editor.
        return TableExcel.GetUniqueValues(name).Select(e => e.Value).ToList();

    }

    /// <summary>
    /// This method does not call Cancel, so closing after a save is left to the Save callback.
    /// </summary>
    private async Task SaveItem()
    {
        await Save(RowExcel);
    }

}
