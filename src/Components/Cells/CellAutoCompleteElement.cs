using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evlalix.Model.Interfaces;

namespace Evlalix.Web.Client.Components.Cells
{
    /// <summary>
    /// Autocomplete editor writing straight into DataCell.ValueAsString, suggesting from Values.
    /// </summary>
    public class CellAutoCompleteElement: CellBaseElement
    {
        /// <summary>Gets or sets the values.</summary>
        [Parameter]
        public IList<string> Values { get; set; }

        /// <summary>
        /// Index-keyed copy of Values, filled on first search.
        /// </summary>
        public IDictionary<int, string> values;

        /// <summary>
        /// Key of the entry that holds the text typed so far, once it matched no entry.
        /// </summary>
        int? typedKey;

        /// <inheritdoc/> 
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "form-floating mb-3");
            __builder.OpenComponent(2, typeof(AutoComplete<KeyValuePair<int, string>>));
            __builder.AddComponentParameter(3, "class", "form-control");
            __builder.AddComponentParameter(4, "Label", this.Name);
            __builder.AddComponentParameter(5, "DataProvider", new AutoCompleteDataProviderDelegate<KeyValuePair<int, string>>(Search));
            __builder.AddComponentParameter(6, "Placeholder", this.Name);
            __builder.AddComponentParameter(7, "PropertyName", "Value");
            // DataCell must be set before the first render, as it is read here without a null
            // check.
            __builder.AddComponentParameter(8, "Value", this.DataCell.ValueAsString);
            __builder.AddComponentParameter(9, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, (string __value) => this.DataCell.ValueAsString = __value));
            __builder.AddComponentParameter(10, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => this.DataCell.ValueAsString));
            __builder.CloseComponent();
            __builder.CloseElement();
        }

        async Task<AutoCompleteDataProviderResult<KeyValuePair<int, string>>> Search(AutoCompleteDataProviderRequest<KeyValuePair<int, string>> request)
        {

            if (values == null)
            {
                // Keys are the list positions, so duplicate strings in Values stay as separate
                // entries.
                values = Values.Select((value, index) =>
                {
                    return new { Index = index, Value = value };
                }).ToDictionary(item => item.Index, item => item.Value);
            }
            // Case-insensitive substring match; non-empty text with no match is taken as the cell
            // value and stored as the one new entry, which follows the text as it is typed.
            if (request.Filter.Value != null && request.Filter.Value.Length > 0 && values.Count(e => e.Value.ToLower().IndexOf(request.Filter.Value.ToLower()) >= 0) == 0)
            {
                DataCell.ValueAsString = request.Filter.Value;
                // The key is the count when the entry is first added, which stays unique because
                // entries are only ever appended.
                typedKey ??= values.Count();
                values[typedKey.Value] = request.Filter.Value;
            }
            return await Task.FromResult(request.ApplyTo(values));
        }

        /// <summary>Gets or sets the data cell.</summary>
        [Parameter]
        public IDataCellString DataCell { get; set; }

        [Parameter] public EventCallback<string> OnChildParameterChanged { get; set; }


        void OnAutoCompleteChanged(KeyValuePair<int, string> values)
        {
        }

        string _autocompleteText;

        void HandleTextChange(string newText)
        {
            _autocompleteText = newText;
        }

        /// <summary>
        /// Adds the last text recorded by HandleTextChange to Values when it is not already
        /// present.
        /// </summary>
        public void HandleBlur(FocusEventArgs args)
        {
            if (Values.Contains(_autocompleteText) == false)
            {
                Values.Add(_autocompleteText);
            }
        }
    }
}
