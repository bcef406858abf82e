/*
 * Renders a browser colour input bound two-way to a string Value. A change event from the input
 * goes through the Value setter, which stores the new string and, only when it differs from the
 * stored one, raises ValueChanged and then OnChanged. Because the parent's parameter updates use
 * the same setter, those updates fire the callbacks too.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Evlalix.Web.Client.Components.Cells
{
    public class CellColorPickerElement: ComponentBase
    {

        string _value;
        [Parameter] public string Value
        {
            get => _value;
            set
            {
                // Returning on equal values keeps the callbacks from firing again when the parent
                // passes back the value it was just given.
                if (_value == value)
                    return;
                _value = value;
                ValueChanged.InvokeAsync(Value);
                OnChanged.InvokeAsync(Value);
            }
        }
        [Parameter] public EventCallback<string> ValueChanged { get; set; }

        [Parameter] public EventCallback<string> OnChanged { get; set; }

        /// <inheritdoc/> 
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "input");
            __builder.AddAttribute(1, "type", "color");
            __builder.AddAttribute(2, "class", "form-control form-control-color");
            __builder.AddAttribute(3, "id", "color");
            __builder.AddAttribute(4, "title", "Choose your color");
            // The HTML colour input works with a #rrggbb hex string, so Value holds the colour in
            // that form once the user has picked one.
            __builder.AddAttribute(5, "value", Microsoft.AspNetCore.Components.BindConverter.FormatValue(this.Value, null));
            __builder.AddAttribute(6, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder(this, __value => Value = __value, Value, null));
            __builder.SetUpdatesAttributeName("value");
            __builder.CloseElement();
        }
    }
}
