/*
 * A Blazor page at /design/tables, open only to authorized users, lists the session user's Excel
 * tables in a paged, sortable Blazor Bootstrap grid. It has a button to add a table and a Delete
 * button on each row. The render tree is built by hand, and the grid pulls its rows through
 * getTables from session.User. Adding and deleting both change the user's TablesManager, persist
 * the change through the repository, and then ask the grid to reload. Delete first asks for
 * confirmation and downloads the table as an .xlsx file before it is removed.
 */
using Microsoft.AspNetCore.Authorization;
using System.Data;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Evlalix.Interfaces;
using Evlalix.Model;
using Evlalix.Model.Enums;
using Evlalix.Model.Interfaces;
using Evlalix.Model.Models;
using BlazorBootstrap;
using Evlalix.Web.Client.Models;

namespace Evlalix.Web.Client.Pages.Design
{
    [Authorize]
    [Microsoft.AspNetCore.Components.Route("/design/tables")]
    public class Tables : ComponentBase
    {

        [Microsoft.AspNetCore.Components.Inject]
        private IJSRuntime JSRuntime { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private IExcelFileRepository excelService { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// The session's current user holds the tables the grid shows, so every read and write on
        /// this page goes through session.User.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject]
        private ISessionSingletonService session { get; set; }
        private IEnumerable<TableExcel> TableList = new List<TableExcel>();
        
        /// <summary>
        /// The table is added to the in-memory TablesManager and then saved. Because getTables
        /// reads from session.User, the RefreshDataAsync call at the end makes the new row appear.
        /// </summary>
        protected async void newTable()
        {
            var table = TableExcel.NewTable("New Table", session.User.Name);
            session.User.TablesManager.Add(table);
            await excelService.SaveAsync(session.User, table);
            StateHasChanged();
            await grid.RefreshDataAsync();
        }
        /// <summary>
        /// Assigned by the component reference capture in BuildRenderTree, so it stays null until
        /// the grid has rendered once.
        /// </summary>
        private Grid<ItemTableExcel> grid = null;
        /// <summary>
        /// If the dialog is cancelled, nothing changes. If it is confirmed, the steps run in this
        /// order: download a copy, delete it from storage, remove it from the session list, then
        /// reload the grid so getTables no longer returns it.
        /// </summary>
        private async void delete(ItemTableExcel table)
        {
            if (await dialog.ShowAsync(title: "Deleting table '" + table.Name + "'..", message1: "You are about to delete the table (beside, it will be downloaded to device)",
                message2: "Do you want to proceed?"))
            {
                // Awaited before any removal, so the exported file is built while the table is
                // still in storage and in the session.
                await Download(table.Table);
                await excelService.DeleteTable(table.Table);
                session.User.TablesManager.Delete(table.Table);
                await grid.RefreshDataAsync();
            } else
            {
                return;
            }
        }
        /// <summary>
        /// Captured during render like grid. Its title and messages are supplied on each ShowAsync
        /// call rather than as parameters.
        /// </summary>
        private ConfirmDialog dialog = null;
        /// <summary>
        /// Logs a DownloadProject action for the user and turns the table into a base64 string. It
        /// then calls the page's JavaScript saveAsFile with the table name plus ".xlsx", so a table
        /// named "Sales" downloads as "Sales.xlsx".
        /// </summary>
        private async Task Download(TableExcel table)
        {
            session.User.AddUserAction(ActionType.DownloadProject);
            var base64 = Evlalix.Model.Util.getDSToExcel(table);
            await JSRuntime.InvokeVoidAsync("saveAsFile", table.Name + ".xlsx", base64);
        }
        protected override async Task OnInitializedAsync()
        { }


        /// <summary>
        /// Wraps each table with its 0-based position in TablesToList order, taken before any
        /// sorting. ApplyTo then applies the grid's current sort and page to that in-memory
        /// sequence. For example, with 23 tables and PageSize 10, page 3 yields the items at
        /// positions 20–22 and a total of 23. The work is synchronous, so Task.FromResult only fits
        /// the delegate's async signature.
        /// </summary>
        private async Task<GridDataProviderResult<ItemTableExcel>> getTables(GridDataProviderRequest<ItemTableExcel> request)
        {
            return await Task.FromResult(request.ApplyTo(session.User.TablesToList().Select((item, index) => new ItemTableExcel(item, index))));
            
        }

        /// <summary>
        /// Each sequence number marks a fixed place in the code so Blazor's diff can match frames
        /// between renders. Numbers 18–66 are used inside BuildGridColumns, which is why the grid's
        /// reference capture continues at 67.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mb-3");
            builder.OpenComponent<Button>(2);
            // Creating the callback with this as receiver makes Blazor re-render this component
            // after each click.
            builder.AddComponentParameter(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newTable));
            builder.AddComponentParameter(4, "Color", ButtonColor.Primary);
            builder.AddComponentParameter(5, "Size", Size.Small);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content => content.AddContent(7, "Add New Table")));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n");

            builder.OpenElement(9, "div");
            builder.OpenComponent<Grid<ItemTableExcel>>(10);
            // The grid calls getTables on its first load, on every page or sort change, and
            // whenever RefreshDataAsync is called.
            builder.AddComponentParameter(11, "DataProvider", new GridDataProviderDelegate<ItemTableExcel>(getTables));
            builder.AddComponentParameter(12, "Class", "table table-hover table-bordered table-striped");
            builder.AddComponentParameter(13, "Responsive", true);
            builder.AddComponentParameter(14, "AllowPaging", true);
            builder.AddComponentParameter(15, "PageSize", 10);
            builder.AddComponentParameter(16, "AllowSorting", true);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)BuildGridColumns);
            // Stores the rendered Grid instance, so newTable and delete can call RefreshDataAsync
            // on it.
            builder.AddComponentReferenceCapture(67, value => grid = (Grid<ItemTableExcel>)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(68, "\r\n");

            builder.OpenComponent<ConfirmDialog>(69);
            builder.AddComponentReferenceCapture(70, value => dialog = (ConfirmDialog)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds five columns. The first holds the per-row Delete button. The other four show a
        /// property of the row, with a SortKeySelector that ApplyTo uses to sort the in-memory
        /// list.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn<ItemTableExcel>>(18);
            builder.AddComponentParameter(19, "HeaderText", "Options");
            builder.AddAttribute(20, "ChildContent", (RenderFragment<ItemTableExcel>)(context => cell =>
            {
                cell.OpenComponent<Button>(21);
                // The lambda captures this row's context, so each button deletes only its own
                // item.
                cell.AddComponentParameter(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => delete(context)));
                cell.AddComponentParameter(23, "Color", ButtonColor.Primary);
                cell.AddComponentParameter(24, "Size", Size.Small);
                cell.AddAttribute(25, "ChildContent", (RenderFragment)(content => content.AddContent(26, "Delete")));
                cell.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(27, "\r\n        ");

            // HeaderText is display text only. PropertyName, SortString and the selector all name
            // Name, so sorting and display refer to the same value.
            Expression<Func<ItemTableExcel, IComparable>> sortByName = item => item.Name;
            builder.OpenComponent<GridColumn<ItemTableExcel>>(28);
            builder.AddComponentParameter(29, "HeaderText", "Name");
            builder.AddComponentParameter(30, "SortString", "Name");
            builder.AddComponentParameter(31, "PropertyName", "Name");
            builder.AddComponentParameter(32, "SortKeySelector", sortByName);
            builder.AddAttribute(33, "ChildContent", (RenderFragment<ItemTableExcel>)(context => cell => cell.AddContent(34, context.Name)));
            builder.CloseComponent();
            builder.AddMarkupContent(35, "\r\n        ");

            Expression<Func<ItemTableExcel, IComparable>> sortByFileName = item => item.FileName;
            builder.OpenComponent<GridColumn<ItemTableExcel>>(36);
            builder.AddComponentParameter(37, "HeaderText", "File Name");
            builder.AddComponentParameter(38, "PropertyName", "FileName");
            builder.AddComponentParameter(39, "SortString", "FileName");
            builder.AddComponentParameter(40, "SortKeySelector", sortByFileName);
            builder.AddAttribute(41, "ChildContent", (RenderFragment<ItemTableExcel>)(context => cell => cell.AddContent(42, context.FileName)));
            builder.CloseComponent();
            builder.AddMarkupContent(43, "\r\n        ");

            // The selector is typed as IComparable, so whatever DateCreation holds must implement
            // it for sorting to work.
            Expression<Func<ItemTableExcel, IComparable>> sortByDateCreation = item => item.DateCreation;
            builder.OpenComponent<GridColumn<ItemTableExcel>>(44);
            builder.AddComponentParameter(45, "HeaderText", "Date Creation");
            builder.AddComponentParameter(46, "PropertyName", "DateCreation");
            builder.AddComponentParameter(47, "SortString", "DateCreation");
            builder.AddComponentParameter(48, "SortKeySelector", sortByDateCreation);
            builder.AddAttribute(49, "ChildContent", (RenderFragment<ItemTableExcel>)(context => cell => cell.AddContent(50, context.DateCreation)));
            builder.CloseComponent();
            builder.AddMarkupContent(51, "\r\n        ");

            Expression<Func<ItemTableExcel, IComparable>> sortByColumnsCount = item => item.ColumnsCount;
            builder.OpenComponent<GridColumn<ItemTableExcel>>(52);
            builder.AddComponentParameter(53, "HeaderText", "Columns");
            builder.AddComponentParameter(54, "PropertyName", "ColumnsCount");
            builder.AddComponentParameter(55, "SortString", "ColumnsCount");
            builder.AddComponentParameter(56, "SortKeySelector", sortByColumnsCount);
            builder.AddAttribute(57, "ChildContent", (RenderFragment<ItemTableExcel>)(context => cell => cell.AddContent(58, context.ColumnsCount)));
            builder.CloseComponent();
            builder.AddMarkupContent(59, "\r\n        ");

            // RowsCount and ColumnsCount are values held on ItemTableExcel. The grid sorts them
            // without reading the table's data.
            Expression<Func<ItemTableExcel, IComparable>> sortByRowsCount = item => item.RowsCount;
            builder.OpenComponent<GridColumn<ItemTableExcel>>(60);
            builder.AddComponentParameter(61, "HeaderText", "Rows");
            builder.AddComponentParameter(62, "PropertyName", "RowsCount");
            builder.AddComponentParameter(63, "SortString", "RowsCount");
            builder.AddComponentParameter(64, "SortKeySelector", sortByRowsCount);
            builder.AddAttribute(65, "ChildContent", (RenderFragment<ItemTableExcel>)(context => cell => cell.AddContent(66, context.RowsCount)));
            builder.CloseComponent();
        }
    }
}
