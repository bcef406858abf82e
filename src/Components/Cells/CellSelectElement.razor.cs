/*
 * Renders a labelled drop-down whose options come from the Values dictionary, with each key as the
 * option value and each dictionary value as the shown text. The selection is kept in _value, and
 * the Value setter is the single path that reports changes to the parent, whether a new value
 * comes from the parent or from the select's change event. Leaving the select raises OnBlur.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;

namespace Evlalix.Web.Client.Components.Cells
{
    public class CellSelectElement : ComponentBase
    {
        private string _value;

        [Parameter]
        public IDictionary<string, string> Values { get; set; } = default!;

        [Parameter]
        public EventCallback<string> OnChildParameterChanged { get; set; }

        [Parameter]
        public EventCallback<string> OnBlur { get; set; }

        [Parameter]
        public string Value
        {
            get => _value;
            set
            {
                // The equality check keeps a re-render that passes the same value from firing the
                // callback. For example, if _value is "a", an incoming "a" does nothing, while an
                // incoming "b" stores "b" and reports "b".
                if (_value == value) return;
                _value = value;

                OnChildParameterChanged.InvokeAsync(value);
            }
        }

        private void OnValueChanged(FocusEventArgs args)
        {
            Console.WriteLine("OnBlur");
            // OnBlur is invoked without an argument, so handlers receive null.
            OnBlur.InvokeAsync();
        }

        [Parameter]
        public string Name { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "for", "select1");
            builder.AddAttribute(2, "class", "col-4 col-form-label");
            builder.AddContent(3, Name);
            builder.CloseElement();

            builder.AddMarkupContent(4, "\r\n");

            builder.OpenElement(5, "select");
            builder.AddAttribute(6, "class", "form-select");
            builder.AddAttribute(7, "aria-label", "Default select example");
            builder.AddAttribute(8, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, OnValueChanged));
            builder.AddAttribute(9, "value", BindConverter.FormatValue(Value));
            // The binder converts the change event's value to a string and assigns it through the
            // Value setter, so a user pick reaches OnChildParameterChanged.
            builder.AddAttribute(10, "onchange",
                EventCallback.Factory.CreateBinder<string>(this, value => Value = value, Value));
            // This marks "value" as updated by the onchange handler, so the renderer keeps the DOM
            // value in step with the bound one.
            builder.SetUpdatesAttributeName("value");

            // Options appear in the dictionary's enumeration order. Values must be set, or the
            // foreach throws.
            foreach (var item in Values)
            {
                builder.OpenElement(11, "option");
                builder.AddAttribute(12, "value", item.Key);
                builder.AddContent(13, item.Value);
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
