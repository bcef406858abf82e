/*
 * Shows the copy-values editor inside the shared wrap dialog. The wrapper supplies the Close and
 * Save buttons, and EditCopySetValues is the body.
 */
namespace Evlalix.Web.Client.Pages.Dialogs;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Threading.Tasks;
using Evlalix.Model.Models;
using Evlalix.Web.Client.Components.CopyValues;

[Authorize]
public class EditCopyDataDialog : ComponentBase
{
    [Parameter]
    public TableExcel Table { get; set; } = default!;

    [Parameter]
    public Func<Task> Cancel { get; set; }

    [Parameter]
    public Func<Task>? Undo { get; set; }


    [Parameter]
    public Func<TableExcel, Task> SaveItem { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The same Table object goes to the wrapper as TableData and to the child as Table.
        // Whatever the child changes on that object is what the wrapper's Save passes to SaveItem.
        builder.OpenComponent<EditWrapDialog>(0);
        builder.AddComponentParameter(1, "Cancel", Cancel);
        builder.AddComponentParameter(2, "SaveItem", SaveItem);
        builder.AddComponentParameter(3, "TableData", Table);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenComponent<EditCopySetValues>(5);
            // Columns is read from the table again on each render and passed alongside it.
            childBuilder.AddComponentParameter(6, "Columns", Table.Columns);
            childBuilder.AddComponentParameter(7, "Table", Table);
            childBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
