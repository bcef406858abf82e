/*
 * A dialog frame that puts the body it is given inside a scrollable table container and adds Close
 * and Save buttons under it. Save passes TableData to SaveItem and then closes through Cancel. A
 * body that edits the TableData object therefore has its changes saved.
 */
namespace Evlalix.Web.Client.Pages.Dialogs;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Threading.Tasks;
using Evlalix.Model.Models;

[Authorize]
public class EditWrapDialog : ComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Starts false and is set only by Preview.
    /// </summary>
    private bool defaultValuesSetted { get; set; } = false;
    

    [Parameter]
    public TableExcel TableData { get; set; }

    [Parameter]
    public Func<Task> Cancel { get; set; }


    [Parameter]
    public Func<TableExcel, Task> SaveItem { get; set; }

    [Parameter]
    public Func<Task>? Undo { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "table-responsive");
        // A null ChildContent renders nothing, which leaves just the buttons.
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
        builder.AddMarkupContent(3, "\r\n\r\n\r\n");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "float-end");
        builder.OpenComponent<BlazorBootstrap.Button>(6);
        builder.AddComponentParameter(7, "Color", BlazorBootstrap.ButtonColor.Secondary);
        builder.AddComponentParameter(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(10, "Close")));
        builder.CloseComponent();
        builder.AddMarkupContent(11, "\r\n    ");
        builder.OpenComponent<BlazorBootstrap.Button>(12);
        builder.AddComponentParameter(13, "Color", BlazorBootstrap.ButtonColor.Primary);
        builder.AddComponentParameter(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
        builder.AddAttribute(15, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(16, "Save changes")));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Cancel runs only after SaveItem completes. If SaveItem throws, the dialog stays open and the
    /// exception reaches the click handler.
    /// </summary>
    private async Task Save()
    {
        await SaveItem(TableData);
        await Cancel();
    }

    private void Preview()
    {
        defaultValuesSetted = true;
        StateHasChanged();
    }
}
