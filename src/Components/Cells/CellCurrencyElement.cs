/*
 * Renders a floating-label text box for a currency cell, bound two-way to the cell's
 * ValueAsCurrency string. Typed text goes back to the cell through ValueChanged; this component
 * does no parsing or formatting of its own. InputText expects a cascading EditContext from an
 * enclosing form.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using Evlalix.Model.Interfaces;

namespace Evlalix.Web.Client.Components.Cells
{
    public class CellCurrencyElement: CellBaseElement
    {
        /// <inheritdoc/> 
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "form-floating mb-3");
            // InputText captures parameters it does not declare, such as T, Label, placeholder and
            // class, and renders them as attributes on the input element.
            __builder.OpenComponent(2, typeof(InputText));
            __builder.AddComponentParameter(3, "T", "string");
            __builder.AddComponentParameter(4, "class", "form-control");
            __builder.AddComponentParameter(5, "Label", this.Name);
            __builder.AddComponentParameter(6, "placeholder", this.Name);
            __builder.AddComponentParameter(7, "Value", this.DataCell.ValueAsCurrency);
            __builder.AddComponentParameter(8, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, (string __value) => this.DataCell.ValueAsCurrency = __value));
            __builder.AddComponentParameter(9, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => this.DataCell.ValueAsCurrency));
            __builder.CloseComponent();
            // The label comes after the input because Bootstrap's form-floating styles the label
            // that follows its control.
            __builder.AddMarkupContent(10, "\r\n\r\n    ");
            __builder.OpenElement(11, "label");
            __builder.AddAttribute(12, "for", "floatingInput");
            __builder.AddContent(13, this.Name);
            __builder.CloseElement();
            __builder.CloseElement();
        }

        [Parameter] public EventCallback<string> OnChildParameterChanged { get; set; }

        /// <summary>Gets or sets the data cell.</summary>
        [Parameter]
        public IDataCellCurrency DataCell { get; set; }
    }
}
