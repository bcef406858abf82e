/*
 * Renders a Yes/No radio pair bound to the boolean value of a data cell. The InputRadioGroup reads
 * DataCell.ValueToBoolean and writes the chosen option back through its ValueChanged callback, so
 * DataCell must be set before the first render. Name is used both as the label text and as the
 * group's CSS class. As a Blazor input component, the radio group expects a cascading EditContext
 * from an enclosing form.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using Evlalix.Model.Interfaces;

namespace Evlalix.Web.Client.Components.Cells
{
    public class CellBooleanElement : CellBaseElement
    {
        /// <inheritdoc/> 
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Sequence numbers are fixed for each call site so the renderer's diff can match
            // frames from one render to the next.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "form-floating mb-3");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "form-group row");
            __builder.OpenElement(4, "label");
            __builder.AddAttribute(5, "class", "col-4");
            __builder.AddContent(6, this.Name);
            __builder.CloseElement();
            __builder.AddMarkupContent(7, "\r\n        ");
            __builder.OpenElement(8, "div");
            __builder.AddAttribute(9, "class", "col-8");
            // This is a two-way bind: Value supplies the current boolean, ValueChanged stores the
            // selection in the cell, and ValueExpression lets form validation find the field.
            __builder.OpenComponent(10, typeof(InputRadioGroup<bool>));
            __builder.AddComponentParameter(11, "class", this.Name);
            __builder.AddComponentParameter(12, "Value", this.DataCell.ValueToBoolean);
            __builder.AddComponentParameter(13, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, (bool __value) => this.DataCell.ValueToBoolean = __value));
            __builder.AddComponentParameter(14, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<bool>>)(() => this.DataCell.ValueToBoolean));
            // The radio buttons go in as child content so each InputRadio finds its group through
            // the group's cascade; each radio's Value is the boolean that choosing it writes.
            __builder.AddComponentParameter(15, "ChildContent", (RenderFragment)(__builder2 =>
            {
            __builder2.OpenElement(16, "div");
            __builder2.AddAttribute(17, "class", "form-check form-check-inline");
            __builder2.OpenComponent(18, typeof(InputRadio<bool>));
            __builder2.AddComponentParameter(19, "class", "form-check-input");
            // Choosing this radio writes true to the cell, and choosing the one below writes
            // false.
            __builder2.AddComponentParameter(20, "Value", true);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(21, "\r\n                    ");
            // The Yes and No captions are fixed markup and are not bound to any value.
            __builder2.AddMarkupContent(22, "<label class=\"form-check-label\" for=\"inlineRadio1\">Yes</label>");
            __builder2.CloseElement();
            __builder2.AddMarkupContent(23, "\r\n                ");
            __builder2.OpenElement(24, "div");
            __builder2.AddAttribute(25, "class", "form-check form-check-inline");
            __builder2.OpenComponent(26, typeof(InputRadio<bool>));
            __builder2.AddComponentParameter(27, "class", "form-check-input");
            __builder2.AddComponentParameter(28, "Value", false);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(29, "\r\n                    ");
            __builder2.AddMarkupContent(30, "<label class=\"form-check-label\" for=\"inlineRadio2\">No</label>");
            __builder2.CloseElement();
            }
            ));
            // Closes the radio group, then the col-8 div, the form-group row and the outer
            // form-floating div, in that order.
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        [Parameter] public EventCallback<string> OnChildParameterChanged { get; set; }

        /// <summary>Gets or sets the data cell.</summary>
        [Parameter]
        public IDataCellBoolean DataCell { get; set; }
    }
}
