/*
 * Renders a TableExcel's rows under the names of the given Columns. The user can put one cell at a
 * time into edit mode, or copy a cell's value down its whole column. Each cell is wrapped in a
 * CellExcel built from its column, row, indices and the table's default culture. The cell matching
 * _editable shows an unlock icon and a CellEdit editor; every other cell shows a lock icon, a
 * repeat icon and its text. The lock stores that cell in _editable, the unlock clears it, and
 * repeat writes the value into every row at that index. Columns and Table must both be set before
 * the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using BlazorBootstrap;
using Evlalix.Interfaces;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Components.CopyValues;

public class EditCopySetValues : ComponentBase
{
    [Parameter]
    public IList<Column>? Columns { get; set; }
    [Parameter]
    public TableExcel? Table { get; set; }
    [Inject]
    private ISessionSingletonService session { get; set; }

    private Modal? _setDefaultValue = default!;

    private CellExcel? _editable;

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "table");
        __builder.AddAttribute(1, "class", "table");
        __builder.OpenElement(2, "thead");
        __builder.OpenElement(3, "tr");
        for (int headerIndex = 0; headerIndex < Columns!.Count(); headerIndex++)
        {
            Column header = Columns[headerIndex];
            __builder.OpenElement(4, "th");
            __builder.OpenElement(5, "div");
            __builder.AddContent(6, header.Name);
            __builder.CloseElement();
            __builder.CloseElement();
        }
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(7, "\r\n    ");
        __builder.OpenElement(8, "tbody");
        // Each row becomes one tr, and its cells are matched to Columns by position.
        for (int rowIndex = 0; rowIndex < Table!.Rows.Count; rowIndex++)
        {
            RowExcel row = Table.Rows[rowIndex];
            __builder.OpenElement(9, "tr");
            for (int valueIndex = 0; valueIndex < row.Values.Count; valueIndex++)
            {
                // Columns is indexed by the value's position, so no row may have more values than
                // there are columns.
                Column column = Columns[valueIndex];
                // Copies the loop variable for the click lambdas. A for loop shares one variable,
                // so capturing valueIndex itself would hand every handler its final value: with
                // three values, each click would pass 3.
                int col = valueIndex;
                // A new CellExcel is built on every render, so one from an earlier render is never
                // the same instance.
                CellExcel item = new CellExcel(column, row, valueIndex, rowIndex, Table.DefaultCulture);
                __builder.OpenElement(10, "td");
                // Because _editable comes from an earlier render, the match uses SamePosition
                // rather than reference equality.
                if (_editable != null && _editable.SamePosition(item))
                {
                    __builder.OpenElement(11, "div");
                    __builder.AddAttribute(12, "class", "d-flex justify-content-center");
                    __builder.OpenElement(13, "div");
                    __builder.AddEventPreventDefaultAttribute(14, "onclick", true);
                    __builder.AddAttribute(15, "href", "#");
                    // Passing null clears _editable, so every cell returns to plain display.
                    __builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditTypeColumn(column.Key, null)));
                    __builder.AddMarkupContent(17, "<i class=\"bi bi-unlock\"></i>");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(18, "\r\n                                ");
                    __builder.OpenComponent<CellEdit>(19);
                    __builder.AddComponentParameter(20, "Item", item);
                    // The editor gets the table's distinct values for this cell's Name as a plain
                    // list of values.
                    __builder.AddComponentParameter(21, "UniqueValues", Table.GetUniqueValues(item.Name).Select(e => e.Value).ToList());
                    __builder.AddComponentParameter(22, "Culture", Table.DefaultCulture);
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(23, "div");
                    __builder.AddAttribute(24, "class", "d-flex justify-content-center");
                    __builder.OpenElement(25, "div");
                    __builder.AddAttribute(26, "class", "cursor-pointer");
                    __builder.AddEventPreventDefaultAttribute(27, "onclick", true);
                    __builder.AddAttribute(28, "href", "#");
                    // Passing the cell makes it the only one in edit mode. Any cell that was being
                    // edited before goes back to plain display, because _editable holds one cell.
                    __builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditTypeColumn(column.Key, item)));
                    __builder.AddMarkupContent(30, "<i class=\"bi bi-lock\"></i>");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(31, "\r\n                                ");
                    __builder.OpenElement(32, "div");
                    __builder.AddAttribute(33, "class", "cursor-pointer");
                    __builder.AddEventPreventDefaultAttribute(34, "onclick", true);
                    __builder.AddAttribute(35, "href", "#");
                    // The value is taken when the cell renders. Example: clicking repeat on a cell
                    // in column 1 that shows "A" sets Values[1] to "A" in every row, including the
                    // cell's own row.
                    __builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => PropagateFromThisValue(col, item.ValueAsString)));
                    __builder.AddMarkupContent(37, "<i class=\"bi bi-arrow-repeat\"></i>");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(38, "\r\n\r\n                                    ");
                    __builder.OpenElement(39, "div");
                    __builder.AddContent(40, item.ValueAsString);
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(41, "\r\n\r\n");
        __builder.OpenComponent<Modal>(42);
        // The captured Modal is stored in _setDefaultValue once the component has been rendered.
        __builder.AddComponentReferenceCapture(43, value => _setDefaultValue = (Modal)value);
        __builder.CloseComponent();
    }

    private void outborder()
    {
       
    }

    private void EditTypeColumn(string keyColumn, CellExcel? cell)
    {
        _editable = cell;
        StateHasChanged();
    }

    /// <summary>
    /// Every row's value at index is overwritten, then the table renders again from the changed
    /// rows.
    /// </summary>
    private void PropagateFromThisValue(int index, string value)
    {
        foreach (RowExcel item in Table.Rows)
        {
            item.Values[index] = value;
        }
        StateHasChanged();
    }
}
