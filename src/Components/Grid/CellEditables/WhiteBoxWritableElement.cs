/*
 * Renders a pencil icon above a popover whose show or hide class follows IsGearShown, and places
 * ChildContent inside the popover. The parent controls visibility through the IsGearShown
 * parameter. Close hides the popover from inside the component and renders it again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Evlalix.Web.Client.Components.Grid.CellEditables
{
    public class WhiteBoxWritableElement : ComponentBase
    {
        /// <inheritdoc/> 
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<div b-zhy300mofq><div class=\"opacity-0 downdrop-trigger\" style=\"cursor: pointer\" b-zhy300mofq><i class=\"bi bi-pencil\" b-zhy300mofq></i></div></div>\r\n\r\n");
            __builder.OpenElement(1, "div");
            // Visibility is controlled only by this CSS class, which switches between show and
            // hide on each render according to IsGearShown.
            __builder.AddAttribute(2, "class", "downdrop-popup popover bs-popover-top " + (this.IsGearShown ? "show" : "hide"));
            __builder.AddAttribute(3, "b-zhy300mofq");
            // With no ChildContent the popover renders empty.
            if (this.ChildContent != null)
                __builder.AddContent(4, this.ChildContent);
            __builder.CloseElement();
        }

        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public bool Filtered { get; set; }


        bool _isGearShown = false;
        [Parameter] public bool IsGearShown
        {
            get
            {
                return _isGearShown;
            }
            set
            {
                if (_isGearShown != value)
                {
                    _isGearShown = value;
                }
            }
        }

        /// <summary>
        /// Hides the popover locally and renders it again; the parent is not notified, so a later
        /// parameter set may show it again.
        /// </summary>
        public void Close()
        {
            // Only a shown popover is changed, so calling Close on a hidden one does nothing and
            // triggers no render.
            if (IsGearShown == true)
            {
                IsGearShown = false;
                // StateHasChanged queues the render that applies the hide class; changing the
                // property alone would leave the popover shown on screen.
                StateHasChanged();
            }
            return;
        }

    }
}
