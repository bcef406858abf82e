/*
 * Edits the colour and text of a list of setting values for one column. Each entry gets a table
 * row with a colour picker and a text cell, and the dialog ends with Close and Save buttons.
 * OnInitialized copies the entries of UniqueValues into a private list, and the rows render from
 * and write to that list. SaveItem refills UniqueValues from that list and hands it to Save, while
 * Close just calls Cancel.
 */
namespace Evlalix.Web.Client.Pages.Dialogs;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evlalix.Model.Interfaces;
using Evlalix.Model.Models;
using Evlalix.Web.Client.Components.Cells;

[Authorize]
public class EditColorSettingDialog : ComponentBase
{
    [Parameter]
    public Column Column { get; set; } = default!;

    [Parameter]
    public IList<CellSettingValue> UniqueValues { get; set; } = default!;

    [Parameter]
    public Func<Task> Cancel { get; set; }

    [Parameter]
    public Func<IList<CellSettingValue>, Task> Save { get; set; }

    /// <summary>
    /// Filled once in OnInitialized from UniqueValues, and the rows render from it. An entry added
    /// here gets its own row but reaches UniqueValues only when SaveItem runs.
    /// </summary>
    private IList<CellSettingValue> UniqueValuesEditing = new List<CellSettingValue>();

    private BlazorBootstrap.Modal modal = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, "class", "table");
        builder.AddMarkupContent(2, "<thead><tr><td>Color</td>\r\n            <td>Value</td></tr></thead>\r\n        ");
        builder.OpenElement(3, "tbody");
        // Rows are matched by position on re-render, because the sequence numbers inside the loop
        // repeat for every row and no key is set.
        for (int i = 0; i < UniqueValuesEditing.Count; i++)
        {
            var itemCellSetting = UniqueValuesEditing[i];
            // The counter is copied because the OnBlur lambda would otherwise capture i itself
            // and, running after the loop ends, read the final count. With three rows every row
            // would write to index 3 and throw.
            int index = i;
            builder.OpenElement(4, "tr");
            builder.OpenElement(5, "td");
            builder.OpenComponent<CellColorPickerElement>(6);
            // This callback and ValueChanged below both store the picked colour on the row's own
            // item, which is captured fresh for each iteration in itemCellSetting.
            builder.AddComponentParameter(7, "OnChanged", EventCallback.Factory.Create<string>(this, (string value) => OnChanged(value, itemCellSetting)));
            builder.AddComponentParameter(8, "Value", itemCellSetting.Color);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { itemCellSetting.Color = value; }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(10, "\r\n                ");
            builder.OpenElement(11, "td");
            builder.OpenComponent<CellTextElement>(12);
            builder.AddComponentParameter(13, "DataCell", itemCellSetting);
            builder.AddComponentParameter(14, "Name", "Value");
            // On blur the text cell's string goes to UpdateChildParameter with the row index,
            // which sets Value on the entry at that position.
            builder.AddComponentParameter(15, "OnBlur", EventCallback.Factory.Create<IDataCellString>(this, (IDataCellString value) => UpdateChildParameter(value.ValueAsString, index)));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(16, "\r\n\r\n\r\n");
        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "float-end");
        builder.OpenComponent<BlazorBootstrap.Button>(19);
        builder.AddComponentParameter(20, "Color", BlazorBootstrap.ButtonColor.Secondary);
        builder.AddComponentParameter(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddAttribute(22, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(23, "Close")));
        builder.CloseComponent();
        builder.AddMarkupContent(24, "\r\n    ");
        builder.OpenComponent<BlazorBootstrap.Button>(25);
        builder.AddComponentParameter(26, "Color", BlazorBootstrap.ButtonColor.Primary);
        builder.AddComponentParameter(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveItem));
        builder.AddAttribute(28, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(29, "Save changes")));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void UpdateChildParameter(string value, int index)
    {
        UniqueValuesEditing[index].Value = value;
    }

    protected override void OnInitialized()
    {
        // The list is new but its items are the same objects, so colour and value edits change
        // those objects directly, even if the dialog is then closed without saving. A null
        // UniqueValues throws here.
        foreach (var item in UniqueValues)
        {
            UniqueValuesEditing.Add(item);
        }
        base.OnInitialized();
    }
    private void OnChanged(string color, CellSettingValue value)
    { 
        value.Color = color;
    }

    private async Task SaveItem()
    {
        // UniqueValues is cleared and refilled in the editing order, so it must be a list that can
        // change size; an array passed in would make Clear throw NotSupportedException.
        UniqueValues.Clear();
        foreach (var item in UniqueValuesEditing)
        {
            UniqueValues.Add(item);
        }
        // Awaited, so a failed save reaches the page instead of being lost.
        await Save(UniqueValues);
    }

    /// <summary>
    /// Appends a blank entry to the editing list only, and the table renders it as an extra row.
    /// </summary>
    private void add()
    {
        UniqueValuesEditing.Add(new());
    }
}
