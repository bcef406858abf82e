/*
 * Renders a plain checkbox bound two-way to Value. A change event from the browser goes through
 * the Value setter, which stores the new value and raises ValueChanged and then OnChanged; setting
 * an equal value raises neither.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Evlalix.Web.Client.Components.Cells
{
    public class CellCheckbox: ComponentBase
    {
        bool _value;
        [Parameter] public bool Value
        {
            get => _value;
            set
            {
                // The setter also runs when the parent passes a new parameter value, so the
                // callbacks fire for parent-driven changes as well as clicks.
                if (_value == value)
                    return;
                _value = value;
                // The tasks from InvokeAsync are not awaited, so the setter returns before the
                // handlers finish.
                ValueChanged.InvokeAsync(Value);
                OnChanged.InvokeAsync(Value);
            }
        }
        [Parameter] public EventCallback<bool> ValueChanged { get; set; }

        [Parameter] public EventCallback<bool> OnChanged { get; set; }

        /// <inheritdoc/> 
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "input");
            __builder.AddAttribute(1, "type", "checkbox");
            __builder.AddAttribute(2, "checked", Microsoft.AspNetCore.Components.BindConverter.FormatValue(this.Value, null));
            __builder.AddAttribute(3, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder(this, __value => Value = __value, Value, null));
            // Marks checked as changed by the browser so the renderer keeps it in step when
            // diffing.
            __builder.SetUpdatesAttributeName("checked");
            __builder.CloseElement();
        }
    }
}
