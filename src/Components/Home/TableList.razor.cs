/*
 * Lists a user's tables and lets each be exported to an .xlsx file through a JavaScript saveAsFile
 * call, or deleted. Deleting exports the table first, then removes it from the repository and from
 * the session user's tables manager before re-rendering.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Evlalix.Interfaces;
using Evlalix.Model.Enums;
using Evlalix.Model.Interfaces;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Components.Home {
    public partial class TableList {
        [Parameter]
        public User User { get; set; }
        [Inject]
        IJSRuntime JSRuntime { get; set; }

        [Inject]
        ISessionSingletonService session { get; set; }

        [Inject]
        IExcelFileRepository excelService { get; set; }

        /// <summary>
        /// The order is export, then repository delete, then in-memory removal, so the user
        /// receives a file before the table disappears.
        /// </summary>
        private async Task OnDelete(TableExcel table) {
            await Download(table);
            await excelService.DeleteTable(table);
            session.User.TablesManager.Delete(table);
            StateHasChanged();
        }




        private async Task Download(TableExcel table) {
            session.User.AddUserAction(ActionType.ExportToExecl);
            string file = Evlalix.Model.Util.getDSToExcel(table);
            await JSRuntime.InvokeVoidAsync(
                "saveAsFile",
                table.Name + ".xlsx",
                file);
        }

        /// <summary>
        /// Builds a relative link, e.g. "sales" becomes "work/tables/sales".
        /// </summary>
        private string Url(string url) {
            return "work/tables/" + url;
        }

       
    }
}
