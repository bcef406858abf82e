using System.Globalization;
using Microsoft.AspNetCore.Components;
using Evlalix.Model.Enums;
using Evlalix.Model.Models;
using Evlalix.Web.Client.Components.Grid;
using Evlalix.Web.Client.Models;
using Evlalix.Web.Client.Operations;

namespace Evlalix.Web.Client.Components;

/// <summary>
/// Grid of a table: header cells that sort and filter, a row per RowExcel that passes the filters,
/// and with AllowedEdit the in-cell editors and the row buttons.
/// </summary>
public partial class TableView : ComponentBase
{
    [Parameter]
    public TableExcel Table { get; set; }

    [Parameter]
    public bool AllowedEdit { get; set; }

    [Parameter]
    public Func<RowCellExcel, Task> OnEdit { get; set; }

    [Parameter]
    public Func<int, Task> OnDelete { get; set; }

    [Parameter]
    public Func<int, string, Task> OnSaveColumn { get; set; }

    [Parameter]
    public EventCallback<RowCellExcel> OnChangeCellValue { get; set; }

    /// <summary>
    /// Active filters by column index.
    /// </summary>
    private readonly IDictionary<int, ColumnFiltered> filters = new Dictionary<int, ColumnFiltered>();

    private readonly HashSet<RowExcel> selected = new HashSet<RowExcel>();

    /// <summary>
    /// Column names as typed in the headers, until they are saved.
    /// </summary>
    private readonly Dictionary<int, string> newNames = new Dictionary<int, string>();

    /// <summary>
    /// One view per row, kept between renders so that an editor and the pending-change
    /// registration see the same cells.
    /// </summary>
    private readonly Dictionary<RowExcel, RowCellExcel> rowCells = new Dictionary<RowExcel, RowCellExcel>();

    private TableViewOrderUnique order;

    private PendingChangesRowAction pending => new PendingChangesRowAction(Table.PendingChanges);

    private RowCellExcel CellsOf(RowExcel row)
    {
        if (!rowCells.TryGetValue(row, out RowCellExcel cells))
        {
            cells = new RowCellExcel(Table, row);
            rowCells[row] = cells;
        }
        return cells;
    }

    private IList<CellSettingValue> UniqueValuesOf(Column column)
        => Table.UniqueValues.TryGetValue(column.Key, out IList<CellSettingValue> values) ? values : null;

    private string ColorOf(Column column, string value)
        => UniqueValuesOf(column)?.FirstOrDefault(e => e.Value == value)?.Color;

    private void AddFilter(ColumnFiltered filter)
    {
        if (filter.Active)
        {
            filters[filter.Index] = filter;
        }
        else
        {
            filters.Remove(filter.Index);
        }
    }

    private void ChangeOrder(int column, int direction)
    {
        order = new TableViewOrderUnique(column, direction);
    }

    private async Task SaveColumn(int column)
    {
        if (newNames.TryGetValue(column, out string name))
        {
            await OnSaveColumn(column, name);
        }
    }

    private void Select(RowExcel row, bool value)
    {
        if (value)
        {
            selected.Add(row);
        }
        else
        {
            selected.Remove(row);
        }
    }

    /// <summary>
    /// The rows that pass every filter, in the chosen order.
    /// </summary>
    private IList<RowExcel> VisibleRows()
    {
        CultureInfo culture = Culture();
        List<RowExcel> rows = Table.Rows.Where(row => filters.Values.All(filter => Passes(filter, row.Values[filter.Index], culture))).ToList();
        if (order != null)
        {
            Column column = Table.Columns[order.Order];
            int sign = order.Direction == 2 ? -1 : 1;
            rows.Sort((a, b) => sign * Compare(column.Type, a.Values[order.Order], b.Values[order.Order], culture));
        }
        return rows;
    }

    private CultureInfo Culture()
        => CultureInfo.GetCultureInfo(string.IsNullOrEmpty(Table.DefaultCulture) ? Evlalix.Model.Constants.CultureDefault : Table.DefaultCulture);

    /// <summary>
    /// A date range keeps the dates between its ends, both included; a text column keeps the
    /// values that contain the text in any case; other kinds keep the equal values.
    /// </summary>
    private static bool Passes(ColumnFiltered filter, string value, CultureInfo culture)
    {
        if (filter.Value is RangeDateInfo range)
        {
            return DateTime.TryParse(value, culture, DateTimeStyles.None, out DateTime date)
                && (range.StartDate == null || date.Date >= range.StartDate.Value.Date)
                && (range.EndDate == null || date.Date <= range.EndDate.Value.Date);
        }
        string text = filter.Value?.ToString() ?? "";
        return filter.Column.Type == ExcelCellType.String
            ? (value ?? "").Contains(text, StringComparison.CurrentCultureIgnoreCase)
            : string.Equals(value, text, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Numbers and dates compare as such when both parse; anything else compares as text.
    /// </summary>
    private static int Compare(ExcelCellType type, string a, string b, CultureInfo culture)
    {
        switch (type)
        {
            case ExcelCellType.Number:
            case ExcelCellType.Decimal:
            case ExcelCellType.Currency:
            case ExcelCellType.Porcentage:
                string percent = culture.NumberFormat.PercentSymbol;
                if (decimal.TryParse(a?.Replace(percent, ""), NumberStyles.Currency, culture, out decimal x)
                    && decimal.TryParse(b?.Replace(percent, ""), NumberStyles.Currency, culture, out decimal y))
                {
                    return x.CompareTo(y);
                }
                break;
            case ExcelCellType.DateTime:
                if (DateTime.TryParse(a, culture, DateTimeStyles.None, out DateTime d1)
                    && DateTime.TryParse(b, culture, DateTimeStyles.None, out DateTime d2))
                {
                    return d1.CompareTo(d2);
                }
                break;
        }
        return string.Compare(a, b, culture, CompareOptions.IgnoreCase);
    }

    /// <summary>
    /// Selects each row whose values equal those of an earlier row.
    /// </summary>
    public void SelectRowsDuplicated()
    {
        HashSet<string> seen = new HashSet<string>();
        foreach (RowExcel row in Table.Rows)
        {
            if (!seen.Add(string.Join("\u001f", row.Values)))
            {
                selected.Add(row);
            }
        }
        StateHasChanged();
    }

    /// <summary>
    /// Copies of the selected rows, with new row indexes after the last one of the table.
    /// </summary>
    public Task<IList<RowCellExcel>> CopyRowsSelected()
    {
        int next = Table.Rows.Select(row => row.Index).DefaultIfEmpty(-1).Max() + 1;
        IList<RowCellExcel> copies = Table.Rows.Where(selected.Contains)
            .Select((row, i) => new RowCellExcel(Table, new RowExcel(next + i, row.Values.ToList())))
            .ToList();
        return Task.FromResult(copies);
    }

    public Task DeleteRowsSelected()
    {
        foreach (RowExcel row in selected)
        {
            Table.Rows.Remove(row);
        }
        selected.Clear();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Reads the table again, e.g. after its culture or its rows changed.
    /// </summary>
    public Task Refresh()
    {
        rowCells.Clear();
        selected.IntersectWith(Table.Rows);
        StateHasChanged();
        return Task.CompletedTask;
    }
}
