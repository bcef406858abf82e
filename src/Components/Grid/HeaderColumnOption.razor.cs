/*
 * Renders one grid column header: a sort arrow, the column name, and a filter control chosen by
 * the column's cell type. Each user action becomes a callback to the parent. Sorting sends
 * OnChangeOrder with the next direction, and filtering sends OnAddFilter with a ColumnFiltered
 * holding the column, its position in the table, a value and a flag that is true when adding and
 * false when clearing. The position is computed once in OnInitialized. It tags every filter sent,
 * and it is looked up in Filters to decide whether the filter control shows as active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Evlalix.Model.Enums;
using Evlalix.Model.Models;
using Evlalix.Web.Client.Components.Atomic;
using Evlalix.Web.Client.Models;

namespace Evlalix.Web.Client.Components.Grid;

public class HeaderColumnOption : ComponentBase
{
    /// <summary>
    /// Active filters are keyed by column position, so they are matched against IndexColumn, not
    /// against Column.Key.
    /// </summary>
    [Parameter]
    public IDictionary<int, ColumnFiltered> Filters { get; set; }
    [Parameter]
    public TableExcel Table { get; set; }
    /// <summary>
    /// Values 1 and 2 choose their own arrow and click target; any other value falls into the
    /// default branch.
    /// </summary>
    [Parameter]
    public int Order { get; set; }
    [Parameter]
    public int Index { get; set; }
    [Parameter]
    public Column Column { get; set; }
    [Parameter]
    public EventCallback<int> OnChangeOrder { get; set; }
    [Parameter]
    public EventCallback<ColumnFiltered> OnAddFilter { get; set; }

    BlazorBootstrap.DateInput<DateTime?> endDateInput;
    BlazorBootstrap.DateInput<DateTime?> startDateInput;
    /// <summary>
    /// Position of Column within Table.Columns, computed only in OnInitialized.
    /// </summary>
    private int IndexColumn { get; set; }
    /// <summary>
    /// Holds one entry per table column, read at IndexColumn by OnPressAddingNewFilter.
    /// </summary>
    private IList<string> FilterValues { get; set; } = new List<string>();
    /// <summary>
    /// Text of the string filter box, bound to the InputText and also overwritten on every
    /// keystroke by HandleInput.
    /// </summary>
    private string TextValue = string.Empty;
    private bool disableEndDate = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex justify-content-center");
        builder.OpenElement(2, "div");
        // Order 1 shows the up arrow and a click asks for 2, order 2 shows the down arrow and asks
        // for 1, and any other value shows the up arrow and asks for 1. Once sorting starts,
        // clicks alternate between 2 and 1.
        switch (Order)
        {
            case 1:
                builder.OpenElement(3, "a");
                // The anchor's default navigation to "#" is suppressed, so a click only runs the
                // sort callback.
                builder.AddEventPreventDefaultAttribute(4, "onclick", true);
                builder.AddAttribute(5, "href", "#");
                builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickOrder(2, Index)));
                builder.AddMarkupContent(7, "<i class=\"bi bi-arrow-up-short\"></i>");
                builder.CloseElement();
                break;
            case 2:
                builder.OpenElement(8, "a");
                builder.AddEventPreventDefaultAttribute(9, "onclick", true);
                builder.AddAttribute(10, "href", "#");
                builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickOrder(1, Index)));
                builder.AddMarkupContent(12, "<i class=\"bi bi-arrow-down-short\"></i>");
                builder.CloseElement();
                break;
            default:
                builder.OpenElement(13, "a");
                builder.AddEventPreventDefaultAttribute(14, "onclick", true);
                builder.AddAttribute(15, "href", "#");
                builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickOrder(1, Index)));
                builder.AddMarkupContent(17, "<i class=\"bi bi-arrow-up-short\"></i>");
                builder.CloseElement();
                break;
        }
        builder.CloseElement();
        builder.AddMarkupContent(18, "\r\n    ");
        builder.OpenElement(19, "div");
        builder.AddContent(20, Column.Name);
        builder.CloseElement();
        builder.AddMarkupContent(21, "\r\n    ");
        builder.OpenElement(22, "div");
        // Any exception while building the filter control is written to the console, and the two
        // closing calls after the catch still run.
        try
        {
            // Column types other than these four leave this div empty.
            switch (Column.Type)
            {
                case ExcelCellType.List:
                {
                    IList<CellSettingValue> values = new List<CellSettingValue>();
                    // A column with no entry under its Key in Table.UniqueValues, or with an empty
                    // list there, gets no filter dropdown.
                    if (Table.UniqueValues.ContainsKey(Column.Key))
                    {
                        values = Table.UniqueValues[Column.Key];
                    }
                    if (values.Count() > 0)
                    {
                        builder.OpenComponent<DropdownToggleButtonFilter>(23);
                        // The toggle shows as filtered whenever Filters has any entry at this
                        // column's position, whatever that entry holds.
                        builder.AddComponentParameter(24, "Filtered", Filters.ContainsKey(IndexColumn));
                        builder.AddAttribute(25, "ChildContent", new RenderFragment(contentBuilder =>
                        {
                            contentBuilder.OpenComponent<DropdownItem>(26);
                            // Choosing "All" clears this column's filter instead of sending a
                            // value.
                            contentBuilder.AddComponentParameter(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveFilter()));
                            contentBuilder.AddComponentParameter(28, "To", "#");
                            contentBuilder.AddComponentParameter(29, "Type", ButtonType.Link);
                            contentBuilder.AddAttribute(30, "ChildContent", new RenderFragment(textBuilder => textBuilder.AddContent(31, "All")));
                            contentBuilder.CloseComponent();
                            foreach (var item in values)
                            {
                                contentBuilder.OpenComponent<DropdownItem>(32);
                                // Each loop pass captures its own item. Clicking the third entry
                                // therefore sends that entry's Value, not the last one's.
                                contentBuilder.AddComponentParameter(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddingNewFilter(item.Value)));
                                contentBuilder.AddComponentParameter(34, "To", "#");
                                contentBuilder.AddComponentParameter(35, "Type", ButtonType.Link);
                                contentBuilder.AddAttribute(36, "ChildContent", new RenderFragment(textBuilder => textBuilder.AddContent(37, item.Value)));
                                contentBuilder.CloseComponent();
                            }
                        }));
                        builder.CloseComponent();
                    }
                    break;
                }
                case ExcelCellType.String:
                    builder.OpenComponent<DropdownToggleButtonFilter>(38);
                    builder.AddComponentParameter(39, "Filtered", Filters.ContainsKey(IndexColumn));
                    builder.AddAttribute(40, "ChildContent", new RenderFragment(contentBuilder =>
                    {
                        contentBuilder.OpenElement(41, "div");
                        contentBuilder.AddAttribute(42, "class", "row");
                        contentBuilder.OpenComponent<InputText>(43);
                        // oninput fires on every keystroke, so one filter is sent per character
                        // typed, without waiting for the change event that InputText uses to
                        // commit its value.
                        contentBuilder.AddComponentParameter(44, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleInput));
                        contentBuilder.AddComponentParameter(45, "Value", TextValue);
                        contentBuilder.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<string>(this, value => TextValue = value));
                        contentBuilder.AddComponentParameter(47, "ValueExpression", (Expression<Func<string>>)(() => TextValue));
                        contentBuilder.CloseComponent();
                        contentBuilder.CloseElement();
                    }));
                    builder.CloseComponent();
                    break;
                case ExcelCellType.Boolean:
                    builder.OpenComponent<DropdownToggleButtonFilter>(48);
                    builder.AddComponentParameter(49, "Filtered", Filters.ContainsKey(IndexColumn));
                    builder.AddAttribute(50, "ChildContent", new RenderFragment(contentBuilder =>
                    {
                        contentBuilder.OpenComponent<DropdownItem>(51);
                        contentBuilder.AddComponentParameter(52, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveFilter()));
                        contentBuilder.AddComponentParameter(53, "To", "#");
                        contentBuilder.AddComponentParameter(54, "Type", ButtonType.Link);
                        contentBuilder.AddAttribute(55, "ChildContent", new RenderFragment(textBuilder => textBuilder.AddContent(56, "All")));
                        contentBuilder.CloseComponent();
                        contentBuilder.AddMarkupContent(57, "\r\n\r\n                            ");
                        contentBuilder.OpenComponent<DropdownItem>(58);
                        // Boolean filters send the strings "true" and "false", not bool values.
                        contentBuilder.AddComponentParameter(59, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddingNewFilter("true")));
                        contentBuilder.AddComponentParameter(60, "To", "#");
                        contentBuilder.AddComponentParameter(61, "Type", ButtonType.Link);
                        contentBuilder.AddAttribute(62, "ChildContent", new RenderFragment(textBuilder => textBuilder.AddContent(63, "True")));
                        contentBuilder.CloseComponent();
                        contentBuilder.AddMarkupContent(64, "\r\n                            ");
                        contentBuilder.OpenComponent<DropdownItem>(65);
                        contentBuilder.AddComponentParameter(66, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddingNewFilter("false")));
                        contentBuilder.AddComponentParameter(67, "To", "#");
                        contentBuilder.AddComponentParameter(68, "Type", ButtonType.Link);
                        contentBuilder.AddAttribute(69, "ChildContent", new RenderFragment(textBuilder => textBuilder.AddContent(70, "False")));
                        contentBuilder.CloseComponent();
                    }));
                    builder.CloseComponent();
                    break;
                case ExcelCellType.Date:
                    builder.OpenComponent<RangeDate>(71);
                    builder.AddComponentParameter(72, "Filters", Filters);
                    builder.AddComponentParameter(73, "IndexColumn", IndexColumn);
                    // The selected range object is passed through unchanged as the filter value.
                    // Unselecting the range clears the filter, as "All" does for the dropdowns.
                    builder.AddComponentParameter(74, "OnRangeSelected", new RangeDate.RangeSelectedHandler(rangeDate => AddingNewFilter(rangeDate)));
                    builder.AddComponentParameter(75, "OnRangeUnSelected", EventCallback.Factory.Create(this, () => RemoveFilter()));
                    builder.CloseComponent();
                    break;
            }
        }
        catch (Exception ex)
        {
            Console.Write(ex);
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    void HandleInput(ChangeEventArgs e)
    {
        // The text is stored before the filter is sent, so the bound box and the sent value agree.
        TextValue = e.Value.ToString();
        OnAddFilter.InvokeAsync(new ColumnFiltered(Column, IndexColumn, TextValue, true));
    }
    void OnFilterSelected(Evlalix.Model.Enums.TimePeriod timePeriod)
    {
    }
    void OnPressAddingNewFilter()
    {
        // FilterValues is filled with empty strings in OnInitialized.
        var value = FilterValues[IndexColumn];
        OnAddFilter.InvokeAsync(new ColumnFiltered(Column, IndexColumn, value, true));
    }
    void AddingNewFilter(object value)
    {
        OnAddFilter.InvokeAsync(new ColumnFiltered(Column, IndexColumn, value, true));
    }
    void RemoveFilter()
    {
        // Clearing sends an empty value with the flag false. The "All" items and an unselected
        // date range all send this same message.
        OnAddFilter.InvokeAsync(new ColumnFiltered(Column, IndexColumn, string.Empty, false));
    }
    private async Task OnClickOrder(int order, int index)
    {
        // Only the requested direction reaches the parent; the index argument is not passed on.
        await OnChangeOrder.InvokeAsync(order);
    }
    protected override void OnInitialized()
    {
        base.OnInitialized();

        // This runs once before the first render. IndexColumn and FilterValues therefore reflect
        // the Table and Column given at that point, and later parameter changes do not recompute
        // them.
        IndexColumn = Table.Columns.IndexOf(Column);
        // One empty string per column, so FilterValues[IndexColumn] is within range for any column
        // found in the table.
        FilterValues = Table.Columns.Select(_ => string.Empty).ToList();
    }
}
