/*
 * Base component for the cell editors; its Name parameter is the text subclasses show as their
 * label.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Evlalix.Web.Client.Components.Cells
{
    public class CellBaseElement: ComponentBase
    {
        /// <summary>Gets or sets the name.</summary>
        [Parameter]
        public string Name { get; set; }
    }
}
