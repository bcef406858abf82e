/*
 * Renders a six-row text area bound two-way to a string cell and reports loss of focus to the
 * parent. When the text area blurs, OnInputBlur raises OnBlur with the whole DataCell, so the
 * handler receives the edited cell and not just its text. Search filters the Values list by
 * case-insensitive substring.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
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
    public class CellMultiLineElement: CellBaseElement
    {
        [Parameter] public EventCallback<IDataCellString> OnBlur { get; set; }

        /// <inheritdoc/> 
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "form-floating mb-3 font-size-input");
            __builder.OpenComponent(2, typeof(InputTextArea));
            __builder.AddComponentParameter(3, "T", "string");
            __builder.AddComponentParameter(4, "class", "form-control");
            __builder.AddComponentParameter(5, "Label", Name);
            __builder.AddComponentParameter(6, "placeholder", this.Name);
            // InputTextArea has no onblur parameter, so this callback is captured with its
            // unmatched attributes and attached to the textarea's blur event.
            __builder.AddComponentParameter(7, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, OnInputBlur));
            // The rows attribute is also passed through unmatched and sets the textarea's visible
            // height.
            __builder.AddComponentParameter(8, "rows", "6");
            __builder.AddComponentParameter(9, "Value", this.DataCell.ValueAsString);
            __builder.AddComponentParameter(10, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, (string __value) => this.DataCell.ValueAsString = __value));
            __builder.AddComponentParameter(11, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => this.DataCell.ValueAsString));
            __builder.CloseComponent();
            __builder.AddMarkupContent(12, "\r\n    ");
            __builder.OpenElement(13, "label");
            __builder.AddAttribute(14, "for", "floatingInput");
            __builder.AddContent(15, this.Name);
            __builder.CloseElement();
            __builder.CloseElement();
        }

        /// <summary>Gets or sets the values.</summary>
        [Parameter]
        public IList<string> Values { get; set; }

        /// <summary>
        /// Returns an empty sequence for null or empty text, so a blank box yields no suggestions.
        /// Otherwise it returns every entry that contains the text, ignoring case under invariant
        /// culture; for example "ab" matches "Cab" and "ABC".
        /// </summary>
        async Task<IEnumerable<string>> Search(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new string[] { };
            }

            // The Where query is lazy, so it reads Values as they are when the result is
            // enumerated.
            return Values.Where(x => x.Contains(value, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>Gets or sets the data cell.</summary>
        [Parameter]
        public IDataCellString DataCell { get; set; }

        void OnInputBlur(FocusEventArgs args)
        {
            // The task from InvokeAsync is not awaited, so this handler returns without waiting
            // for the parent.
            this.OnBlur.InvokeAsync(this.DataCell);
        }
    }
}
