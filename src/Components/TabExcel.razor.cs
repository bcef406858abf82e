/*
 * Saves the sheets handed in by the parent for the session's user and reports each outcome as a
 * toast. save walks sheetsToSave in order. A sheet that the user's TablesManager already contains
 * is skipped with a warning. Any other sheet is stored through the repository, registered with the
 * manager and given its unique values, and a success toast follows. A name filter string is kept
 * from input change events and can be cleared.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using Evlalix.Interfaces;
using Evlalix.Model.Interfaces;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Components;

public partial class TabExcel: ComponentBase
{
    [Inject]
    private ISessionSingletonService session { get; set; }

    [Inject]
    IDialogService DialogService { get; set; }

    [Inject]
    private IExcelFileRepository excelService { get; set; }

    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    [Parameter]
    public IList<TableExcel> sheetsToSave { get; set; } = new List<TableExcel>();

    private string nameFilter = string.Empty;

    private List<ToastMessage> messages = new();

    private TableDynamic childComponentRef;

    private TableExcel? table;

    private ConfirmDialog dialog;

    private void HandleNameFilter(ChangeEventArgs args)
    {
        // Only string payloads update the filter; any other value leaves the previous text in
        // place.
        if (args.Value is string nameFilter)
        {
            this.nameFilter = nameFilter;
        }
    }

    private void HandleClear()
    {
        if (!String.IsNullOrWhiteSpace(nameFilter))
        {
            nameFilter = string.Empty;
        }
    }

    private async Task<bool> UserWantRewriteIt(string name)
    {
        // The three strings are the dialog's title and two message lines; the task resolves to the
        // user's yes or no.
        return await dialog.ShowAsync($"The table '{name}' you are saving already exists.",
                "And you are about to overwrite it",
                "Do you want to proceed?");
    }

    private async Task save()
    {
        for (int i = 0; i < sheetsToSave.Count; i++)
        {
            var table = sheetsToSave[i];
            // Existing sheets are never overwritten here, and the loop continues, so one save can
            // end with a mix of warnings and success toasts.
            if (session.User.TablesManager.ContainsKey(table))
            {
                ShowMessage(ToastType.Warning, $"It was not possible to save it because the table '{table.Name}' already exists.");
            }
            else
            {
                await saveTable(table);
            }
        }
    }

    private void ShowMessage(ToastType toastType, string message)
    => messages.Add(CreateToastMessage(toastType, message));

    private ToastMessage CreateToastMessage(ToastType toastType, string message)
    => new ToastMessage
    {
        Type = toastType,
        Message = message,
    };

    private async Task saveTable(Model.Models.TableExcel table)
    {
        // The table is registered with the user's manager only once the save has stored it, so a
        // failed save can be tried again.
        await excelService.SaveAsync(session.User, table);
        session.User.TablesManager.Add(table);
        table.CalcularUniqueValues();
        ShowMessage(ToastType.Primary, "Data has been saved succesfully");

        // Re-renders so the appended success toast shows once the asynchronous save completes.
        StateHasChanged();
    }
}
