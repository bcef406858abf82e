/*
 * Edits a table's name: the editor cell opens on the current name, and saving checks the session
 * user's tables manager for a duplicate. A duplicate only queues a warning toast; otherwise the
 * manager renames the table and the parent is notified through OnNameChanged.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using System.Timers;
using Evlalix.Interfaces;
using Evlalix.Model.Interfaces;
using Evlalix.Model.Models;
using Evlalix.Web.Client.Components.Cells;

namespace Evlalix.Web.Client.Components.Work {
    public partial class NameTableElement {
        [Inject]
        IExcelFileRepository excelService { get; set; }

        [Inject]
        ISessionSingletonService session { get; set; }
        /// <summary>
        /// Pending toasts; ShowMessage appends to this list, and nothing here removes entries.
        /// </summary>
        private List<ToastMessage> messages = new();


        [Parameter] public TableExcel Table { get; set; }
        [Parameter] public EventCallback OnNameChanged { get; set; }

        bool IsTitleEditable = false;

        private CellElementAsString cellValue = new CellElementAsString();

        protected override void OnInitialized() {
            base.OnInitialized();
            // The editor opens on the current name.
            cellValue.ValueAsString = Table.Name;
        }

        private void ShowMessage(ToastType toastType, string message)
        {
            messages.Add(CreateToastMessage(toastType, message));
        }

        private ToastMessage CreateToastMessage(ToastType toastType, string message)
        {
            return new ToastMessage()
            {
                Type = toastType,
                Message = message,
            };
        }
        private async Task SaveName(TableExcel table, string newName) {
            if (session.User.TablesManager.ContainsName(newName)) {
                ShowMessage(ToastType.Warning, "The name " + newName + " already exists.");
            } else {
                session.User.TablesManager.ChangeTableName(Table, newName);
                // Awaited after the rename, so the parent already sees the new name when it
                // reacts.
                await OnNameChanged.InvokeAsync(); 
            }
        }
    }
}
