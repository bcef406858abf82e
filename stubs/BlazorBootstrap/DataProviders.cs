// Stand-in for the Blazor.Bootstrap package (see README): the requests and results its Grid and
// AutoComplete pass to their data providers.
using System.Linq.Expressions;

namespace BlazorBootstrap;

public delegate Task<AutoCompleteDataProviderResult<TItem>> AutoCompleteDataProviderDelegate<TItem>(AutoCompleteDataProviderRequest<TItem> request);

public delegate Task<GridDataProviderResult<TItem>> GridDataProviderDelegate<TItem>(GridDataProviderRequest<TItem> request);

public class AutoCompleteFilter
{
    public string Value { get; set; }
}

public class AutoCompleteDataProviderRequest<TItem>
{
    public AutoCompleteFilter Filter { get; set; } = new AutoCompleteFilter();

    /// <summary>
    /// Name of the item property that is shown and filtered on.
    /// </summary>
    public string PropertyName { get; set; }

    /// <summary>
    /// Keeps the items whose property contains the filter, in any case.
    /// </summary>
    public AutoCompleteDataProviderResult<TItem> ApplyTo(IEnumerable<TItem> items)
    {
        string filter = Filter.Value ?? "";
        List<TItem> data = items.Where(item => AutoComplete<TItem>.Text(item, PropertyName).Contains(filter, StringComparison.OrdinalIgnoreCase)).ToList();
        return new AutoCompleteDataProviderResult<TItem> { Data = data, TotalCount = data.Count };
    }
}

public class AutoCompleteDataProviderResult<TItem>
{
    public IEnumerable<TItem> Data { get; set; } = Enumerable.Empty<TItem>();

    public int TotalCount { get; set; }
}

public class GridDataProviderRequest<TItem>
{
    /// <summary>
    /// Key of the sorted column, or null when the grid is not sorted.
    /// </summary>
    public Expression<Func<TItem, IComparable>> SortKeySelector { get; set; }

    public bool SortDescending { get; set; }

    /// <summary>
    /// Page number from 1; 0 means no paging.
    /// </summary>
    public int PageNumber { get; set; }

    public int PageSize { get; set; }

    /// <summary>
    /// Sorts the items by the chosen column and cuts the requested page.
    /// </summary>
    public GridDataProviderResult<TItem> ApplyTo(IEnumerable<TItem> items)
    {
        List<TItem> all = items.ToList();
        IEnumerable<TItem> data = all;
        if (SortKeySelector != null)
        {
            Func<TItem, IComparable> key = SortKeySelector.Compile();
            data = SortDescending ? data.OrderByDescending(key) : data.OrderBy(key);
        }
        if (PageNumber > 0)
        {
            data = data.Skip((PageNumber - 1) * PageSize).Take(PageSize);
        }
        return new GridDataProviderResult<TItem> { Data = data.ToList(), TotalCount = all.Count };
    }
}

public class GridDataProviderResult<TItem>
{
    public IEnumerable<TItem> Data { get; set; } = Enumerable.Empty<TItem>();

    public int TotalCount { get; set; }
}
