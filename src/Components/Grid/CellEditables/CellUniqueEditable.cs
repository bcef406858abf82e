/*
 * Edits a grid cell's string through an autocomplete whose suggestions come from the Values list,
 * and lets the user enter a value outside that list. A CellContainer wraps the AutoComplete and
 * receives the current Value, validity, type and culture. As the user types, the AutoComplete
 * calls Search, which builds its suggestion list from Values once. When the typed text matches no
 * suggestion, Search sets Value to that text and keeps it as a single extra suggestion that is
 * updated on each call.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Evlalix.Web.Client.Components.Grid.CellEditables
{
    public class CellUniqueEditable : CellEditableBase<string>
    {

        /// <summary>Gets or sets the values.</summary>
        [Parameter]
        public IList<string> Values { get; set; }

        /// <summary>
        /// Built from Values on the first Search and reused afterwards, so entries added to Values
        /// later do not appear as suggestions.
        /// </summary>
        IList<Unique> values;

        /// <summary>
        /// The suggestion that holds the text typed so far, once it matched no suggestion.
        /// </summary>
        Unique typed;

        /// <inheritdoc/> 
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent(0, typeof(CellContainer<string>));
            __builder.AddComponentParameter(1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, this.ValueChanged));
            __builder.AddComponentParameter(2, "Value", this.Value);
            __builder.AddComponentParameter(3, "IsValid", this.IsValid);
            __builder.AddComponentParameter(14, "Type", this.Type);
            __builder.AddComponentParameter(4, "Culture", this.Culture);
            __builder.AddAttribute(5, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent(6, typeof(AutoComplete<Unique>));
                __builder2.AddComponentParameter(7, "class", "form-control");
                __builder2.AddComponentParameter(8, "DataProvider", new AutoCompleteDataProviderDelegate<Unique>(Search));
                __builder2.AddComponentParameter(9, "Placeholder", this.Value);
                // PropertyName names the property of Unique that the AutoComplete shows for each
                // suggestion.
                __builder2.AddComponentParameter(10, "PropertyName", "UniqueValue");
                __builder2.AddComponentParameter(11, "Value", this.Value);
                // Choosing a suggestion writes its text to Value, the same field that Search sets
                // for unmatched text.
                __builder2.AddComponentParameter(12, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, (string __value) => this.Value = __value));
                __builder2.AddComponentParameter(13, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => this.Value));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }

        async Task<AutoCompleteDataProviderResult<Unique>> Search(AutoCompleteDataProviderRequest<Unique> request)
        {
            if (values == null)
            {
                values = Values.Select((value, index) =>
                {
                    // Each Id is the entry's position in Values, so the Ids run from 0 to Count -
                    // 1.
                    return new Unique { Id = index, UniqueValue = value };
                }).ToList();
            }

            // Matching is a case-insensitive substring test. Text that matches no suggestion
            // becomes the cell value and the one new suggestion, which follows the text as it is
            // typed, so typing "abc" adds "abc" and not "a" and "ab" too.
            if (request.Filter.Value != null && request.Filter.Value.Length > 0 && values.Count(e => e.UniqueValue.ToLower().IndexOf(request.Filter.Value.ToLower()) >= 0) == 0)
            {
                Value = request.Filter.Value;
                if (typed == null)
                {
                    // The typed entry's Id is the list length when it is first added; for example,
                    // with three Values it gets Id 3 and becomes the fourth suggestion.
                    typed = new Unique { Id = values.Count() };
                    values.Add(typed);
                }
                typed.UniqueValue = request.Filter.Value;
            }

            // The list passed on includes the typed entry once it exists, so the user's own text
            // can be offered next to the stored values.
            return await Task.FromResult(request.ApplyTo(values));
        }

        /// <summary>
        /// Suggestion item: Id is its position in the list, and UniqueValue is the text shown and
        /// matched.
        /// </summary>
        private class Unique
        {
            public int Id { get; set; }
            public string UniqueValue { get; set; }
        }
    }
}
