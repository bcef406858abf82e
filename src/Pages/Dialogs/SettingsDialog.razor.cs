/*
 * Edits table-wide settings: a region (culture) for the whole table and a cell type for each
 * column. Each dropdown change is written at once onto Table or onto the Column object. As a
 * result Save only hands over the already changed Table, and Close leaves those changes on it. The
 * culture list comes from CultureService in OnInitializedAsync. The cell-type choices come from an
 * enum dictionary built when the component is created.
 */
namespace Evlalix.Web.Client.Pages.Dialogs;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evlalix.Interfaces;
using Evlalix.Model.Models;
using Evlalix.Web.Client.Components.Cells;
using System;

[Authorize]
public class SettingsDialog : ComponentBase
{
    [Parameter]
    public TableExcel Table { get; set; } = default!;

    [Parameter]
    public Func<TableExcel, Task> Save { get; set; }

    [Parameter]
    public Func<Task> Cancel { get; set; }

    [Inject]
    private ISessionSingletonService session { get; set; } = default!;

    [Inject]
    private CultureService CultureService { get; set; } = default!;

    private BlazorBootstrap.Modal modal = default!;

    /// <summary>
    /// Keyed by culture code, with the display text as the value. It stays empty until
    /// OnInitializedAsync finishes, so the first render passes an empty set of regions.
    /// </summary>
    private IDictionary<string, string> sortedCultures = new Dictionary<string, string>();

    /// <summary>
    /// Every column's dropdown shares this dictionary, and the value each one reports must parse as
    /// an Int16, because UpdateChildParameter converts it.
    /// </summary>
    private IDictionary<string, string> Items = Evlalix.Model.Enums.ExcelCellTypeUtil.GetEnumDictionary();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column mb-3");
        builder.OpenComponent<CellSelectElement>(2);
        builder.AddComponentParameter(3, "Name", "Region");
        builder.AddComponentParameter(4, "Value", Table.DefaultCulture);
        builder.AddComponentParameter(5, "Values", sortedCultures);
        builder.AddComponentParameter(6, "OnChildParameterChanged", EventCallback.Factory.Create<string>(this, (string value) => UpdateCulture(value)));
        builder.CloseComponent();
        foreach (var item in Table.Columns)
        {
            // The column's current type goes to the select in its text form.
            string idType = item.IdType.ToString();
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "p-2");
            builder.OpenComponent<CellSelectElement>(9);
            builder.AddComponentParameter(10, "Name", item.Name);
            builder.AddComponentParameter(11, "Value", idType);
            builder.AddComponentParameter(12, "Values", Items);
            // C# gives each foreach iteration its own item variable, so each callback updates the
            // column it was rendered for.
            builder.AddComponentParameter(13, "OnChildParameterChanged", EventCallback.Factory.Create<string>(this, (string value) => UpdateChildParameter(value, item)));
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(14, "\r\n\r\n   ");
        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "float-end");
        builder.OpenComponent<BlazorBootstrap.Button>(17);
        builder.AddComponentParameter(18, "Color", BlazorBootstrap.ButtonColor.Secondary);
        builder.AddComponentParameter(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddAttribute(20, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(21, "Close")));
        builder.CloseComponent();
        builder.AddMarkupContent(22, "\r\n        ");
        builder.OpenComponent<BlazorBootstrap.Button>(23);
        builder.AddComponentParameter(24, "Color", BlazorBootstrap.ButtonColor.Primary);
        builder.AddComponentParameter(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveItem));
        builder.AddAttribute(26, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(27, "Save changes")));
        builder.CloseComponent();
        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        base.OnInitialized();

        IList<CultureCustom> cultureCustoms = await CultureService.GetCulturesAsync();
        // The list is sorted by display text before the dictionary is filled, so entries are added
        // in that order. Two cultures with the same code would make ToDictionary throw
        // ArgumentException.
        sortedCultures = cultureCustoms.OrderBy(e => e.TextDisplay).ToDictionary(culture => culture.CultureCode, culture => culture.TextDisplay);
    }

    private void UpdateCulture(string value)
    {
        Table.DefaultCulture = value;
    }

    private void UpdateChildParameter(string value, Column column)
    {
        // Convert.ToInt16 turns a null string into 0. It throws FormatException for non-numeric
        // text and OverflowException outside -32768 to 32767.
        column.IdType = Convert.ToInt16(value);
    }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();
    }

    private async Task SaveItem()
    {
        // Awaited, so a failed save reaches the page instead of being lost.
        await Save(Table);
    }
}
