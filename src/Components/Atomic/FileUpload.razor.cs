/*
 * Relays the file input's change event, with its arguments untouched, to the parent through
 * OnImportFileExcel, so the parent reads the chosen files.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Evlalix.Web.Client.Components.Atomic;

public partial class FileUpload : ComponentBase
{
    [Parameter]
    public EventCallback<InputFileChangeEventArgs> OnImportFileExcel { get; set; } = default!;

    private async Task OnFileChange(InputFileChangeEventArgs e)
    {
        await OnImportFileExcel.InvokeAsync(e);
    }

}
