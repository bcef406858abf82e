/*
 * Renders a floating-label textarea bound to DataCell.ValueAsString. Edits are written straight
 * into the cell, and leaving the field hands the same cell object to the parent through OnBlur.
 * When the parent sets IsCastNotValid, a feedback line under the field names the cell's declared
 * type. The cell must also implement ICell for that message to render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Evlalix.Model.Interfaces;

namespace Evlalix.Web.Client.Components.Cells
{
    public class CellTextElement : CellBaseElement
    {
        [Parameter]
        public bool IsCastNotValid { get; set; } = false;

        [Parameter]
        public EventCallback<IDataCellString> OnBlur {  get; set; }

        [Parameter]
        public IList<string> Values { get; set; } = default!;

        /// <summary>
        /// Returns the entries of Values that contain the query as a substring, ignoring case with
        /// invariant culture. For example, a query of "AL" against ["Alpha", "Beta"] yields
        /// "Alpha". A null or empty query yields an empty sequence rather than every value.
        /// </summary>
        private async Task<IEnumerable<string>> Search(string value)
        {
            if (string.IsNullOrEmpty(value))
                return Array.Empty<string>();

            return Values.Where(x => x.Contains(value, StringComparison.InvariantCultureIgnoreCase));
        }

        private void OnInputBlur(FocusEventArgs args)
        {
            // The cell itself is passed, so the parent sees whatever ValueAsString holds at blur
            // time.
            OnBlur.InvokeAsync(DataCell);
        }

        [Parameter]
        public IDataCellString DataCell { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-floating mb-3 font-size-input");

            builder.OpenComponent<InputTextArea>(3);
            builder.AddComponentParameter(4, "T", "string");
            builder.AddComponentParameter(5, "class", "form-control");
            builder.AddComponentParameter(6, "Label", Name);
            builder.AddComponentParameter(7, "placeholder", Name);
            // "onblur" is not a declared parameter of InputTextArea, so it lands in its captured
            // extra attributes and is attached to the rendered textarea.
            builder.AddComponentParameter(8, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, OnInputBlur));
            builder.AddComponentParameter(9, "Value", DataCell.ValueAsString);
            builder.AddComponentParameter(10, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => DataCell.ValueAsString = value));
            builder.AddComponentParameter(11, "ValueExpression",
                (Expression<Func<string>>)(() => DataCell.ValueAsString));
            builder.CloseComponent();

            builder.AddMarkupContent(12, "\r\n    ");

            builder.OpenElement(13, "label");
            builder.AddAttribute(14, "for", "floatingInput");
            builder.AddContent(16, Name);
            builder.CloseElement();

            // The feedback class is paired with feedback-visible so the message shows without
            // relying on form-level validation state.
            if (IsCastNotValid)
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "invalid-feedback feedback-visible");
                builder.AddContent(20, "The defined type (");
                // The cast requires DataCell to implement ICell, or an InvalidCastException is
                // thrown during rendering. The message embeds the CellType name between the
                // parentheses.
                builder.AddContent(21, ((ICell)DataCell).CellType.ToString());
                builder.AddContent(22, ") and the value do not match");
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
