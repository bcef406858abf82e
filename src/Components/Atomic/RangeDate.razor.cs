/*
 * Backs a date-range filter panel for one grid column. apply marks the filter active, closes the
 * panel and passes the collected RangeDateInfo to the OnRangeSelected delegate. clear raises
 * OnRangeUnSelected, marks the filter inactive and resets the range. Whether the column counts as
 * filtered depends on the parent's Filters dictionary holding IndexColumn, not on FilterActive.
 * The allowed dates default to 1 January 1900 through 1 January 2050.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Evlalix.Web.Client.Components.Grid;
using Evlalix.Web.Client.Models;

namespace Evlalix.Web.Client.Components.Atomic;

public partial class RangeDate
{
    private WhiteBoxElement Panel = default!;
    private DateInput<DateTime?> endDateInput = default!;
    private DateInput<DateTime?> startDateInput = default!;

    [Parameter]
    public IDictionary<int, ColumnFiltered> Filters { get; set; } = default!;

    [Parameter]
    public int IndexColumn { get; set; } = default!;

    [Parameter]
    public RangeSelectedHandler OnRangeSelected { get; set; } = default!;
    [Parameter]
    public EventCallback OnRangeUnSelected { get; set; } = default!;

    [Parameter]
    public bool FilterActive { get; set; } = false!;

    [Parameter]
    public DateTime MinDate { get; set; } = new DateTime(year: 1900, month: 1, day: 1);

    [Parameter]
    public DateTime MaxDate { get; set; } = new DateTime(year: 2050, month: 1, day: 1);

    private RangeDateInfo _rangeDate { get; set; } = new RangeDateInfo();

    private bool getFilter(int index)
    {
        // The panel shows as filtered when Filters holds an entry keyed by IndexColumn; the index
        // parameter itself is not read.
        return (this.Filters != null && this.Filters.ContainsKey(IndexColumn));
    }

    public delegate void RangeSelectedHandler(RangeDateInfo rangeDate);

    /// <summary>
    /// The handler is a plain delegate that defaults to null, so it is invoked only when the parent
    /// assigned one.
    /// </summary>
    private void apply()
    {
        this.FilterActive = true;
        Panel.Close();
        if(OnRangeSelected != null)
        {
            this.OnRangeSelected(this._rangeDate);
        }
    }

    /// <summary>
    /// The parent is notified first, then the local flag and the range are reset so the next apply
    /// starts from a cleared range.
    /// </summary>
    private void clear()
    {
        this.OnRangeUnSelected.InvokeAsync();
        this.FilterActive = false;
        this._rangeDate.Clear();
    }
}
