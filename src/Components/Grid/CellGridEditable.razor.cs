using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Evlalix.Web.Client.Components.Grid
{
    /// <summary>
    /// Represents an editable cell component with a culture and validation state.
    /// </summary>
    public class CellGridEditable : ComponentBase
    {
        /// <summary>
        /// Renders the value, in bold while a change is pending, and a warning when the cast is invalid.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex justify-content-center");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "element-1 mx-2");
            // A pending change is shown in bold. Otherwise the value is added as plain content,
            // using its own sequence number.
            if (IsChangePending)
            {
                builder.OpenElement(4, "b");
                builder.AddContent(5, Value);
                builder.CloseElement();
            }
            else
            {
                builder.AddContent(6, Value);
            }
            builder.CloseElement();
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "element-2 mx-2");
            // The warning icon and tooltip appear only when IsCastValid is false. Because a bool
            // defaults to false, the warning shows unless the parent passes true.
            if (!IsCastValid)
            {
                builder.OpenElement(10, "div");
                builder.OpenComponent<Tooltip>(11);
                builder.AddComponentParameter(12, "Class", "d-inline-block");
                builder.AddComponentParameter(13, "Title", messageError());
                builder.AddComponentParameter(14, "role", "button");
                builder.AddAttribute(15, "ChildContent", (RenderFragment)(icon =>
                    icon.AddMarkupContent(16, "<i class=\"bi bi-exclamation\"></i>")));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the change is pending.
        /// </summary>
        [Parameter] public bool IsChangePending { get; set; }

        /// <summary>
        /// Gets or sets the culture setting.
        /// </summary>
        [Parameter] public string Culture { get; set; }
        

        private string _value;

        /// <summary>
        /// Gets or sets the value of the component.
        /// </summary>
        [Parameter] public string Value
        {
            get => _value;
            set => _value = value;
        }

        /// <summary>
        /// Gets or sets the value of the EventCallback that is triggered when the value of the cell changes.
        /// </summary>
        /// <remarks>
        /// This parameter is used for two-way binding purposes, use: @bind-Value
        /// </remarks>
        [Parameter] public EventCallback<string> ValueChanged { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the cast is valid.
        /// If true, the cast is valid; otherwise, the cast is invalid and the error message is shown.
        /// </summary>
        [Parameter]
        public bool IsCastValid { get; set; }

        /// <summary>
        /// A missing culture is reported ahead of a format error, since a value cannot be checked
        /// against a region that is not set.
        /// </summary>
        private string messageError()
        {
            if (string.IsNullOrEmpty(Culture))
                return "Region not specified";

            return "Invalid format. Please check";
        }
    }

}
