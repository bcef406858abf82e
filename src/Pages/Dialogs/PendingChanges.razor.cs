/*
 * Code-behind for a dialog that lists a table's pending changes and passes save and dismiss
 * actions on to callbacks supplied by the parent component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Evlalix.Model.Enums;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Pages.Dialogs;

public partial class PendingChanges
{
    [Parameter] public TableExcel Table { get; set; }
    [Parameter] public Func<Task> Cancel { get; set; }
    [Parameter] public Func<Task> Save { get; set; }
    [Parameter] public Func<Task> Dismiss { get; set; }

    /// <summary>
    /// Keeps only the values of Table.PendingChanges, dropping the keys, and builds a new list on
    /// each call.
    /// </summary>
    private IList<PendingChangeRow> getPendingChanges()
    => Table.PendingChanges.Select(e => e.Value).ToList();

    public async Task OnDissmiss()
    {
        await Dismiss();
    }

    public async Task OnSave()
    {
        await Save();
    }
}
