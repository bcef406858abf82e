/*
 * Lets the user pick a culture for a column from a dropdown and reports the choice.
 * OnInitializedAsync seeds the selection with the Culture parameter and loads the culture list
 * from CultureService. The dropdown then writes each change into selectedCurrency. The Save button
 * hands the column key and that code to Save and then closes the dialog through Cancel.
 */
namespace Evlalix.Web.Client.Pages.Dialogs;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Evlalix.Model.Models;

[Authorize]
public class EditCurrencySettingDialog : ComponentBase
{
    [Parameter]
    public Column Column { get; set; } = default!;

    [Parameter]
    public string Culture { get; set; } = default!;

    [Parameter]
    public Func<Task> Cancel { get; set; }

    [Parameter]
    public Func<string,string, Task> Save { get; set; }

    [Inject]
    private CultureService CultureService { get; set; } = default!;


    /// <summary>
    /// Empty until the service call returns, so the first render, which happens while
    /// OnInitializedAsync awaits, shows only the placeholder option.
    /// </summary>
    private IList<CultureCustom> sortedCultures = new List<CultureCustom>();

    /// <summary>
    /// Holds a culture code, because the option values are CultureCode and not a currency symbol.
    /// </summary>
    private string selectedCurrency;
    private string formattedNumber;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>Select Your Currency</h3>\r\n\r\n");
        builder.OpenComponent<InputSelect<string>>(1);
        builder.AddAttribute(2, "class", "form-select");
        builder.AddComponentParameter(3, "Value", selectedCurrency);
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { selectedCurrency = value; }));
        // InputSelect binds through Value, ValueChanged and ValueExpression together, and the
        // expression points at the same field that ValueChanged writes.
        builder.AddComponentParameter(5, "ValueExpression", (Expression<Func<string>>)(() => selectedCurrency));
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(childBuilder =>
        {
            // The placeholder has an empty value, so choosing it sets selectedCurrency to an empty
            // string, which SaveCurrency passes on unchanged.
            childBuilder.AddMarkupContent(7, "<option value>Select a currency</option>");
            foreach (var culture in sortedCultures)
            {
                childBuilder.OpenElement(8, "option");
                childBuilder.AddAttribute(9, "value", culture.CultureCode);
                childBuilder.AddContent(10, culture.TextDisplay);
                childBuilder.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(11, "\r\n\r\n");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "float-end");
        builder.OpenComponent<BlazorBootstrap.Button>(14);
        builder.AddComponentParameter(15, "Color", BlazorBootstrap.ButtonColor.Secondary);
        builder.AddComponentParameter(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddAttribute(17, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(18, "Close")));
        builder.CloseComponent();
        builder.AddMarkupContent(19, "\r\n    ");
        builder.OpenComponent<BlazorBootstrap.Button>(20);
        builder.AddComponentParameter(21, "Color", BlazorBootstrap.ButtonColor.Primary);
        builder.AddComponentParameter(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveCurrency));
        builder.AddAttribute(23, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(24, "Save")));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private async Task SaveCurrency()
    {
        // The column key and the chosen culture code go to the caller; the dialog closes only once
        // Save has finished, and a failed save stops it there.
        await Save(Column.Key, selectedCurrency);
        await Cancel();

    }

    protected override async Task OnInitializedAsync()
    {
        try
        {
            // Culture must be set, since a null value throws here and the exception leaves
            // initialization before the cultures are loaded.
            selectedCurrency = Culture.ToString();
            sortedCultures = await CultureService.GetCulturesAsync();
        }
        catch (Exception ex)
        {
            throw ex;
        }


    }
}
