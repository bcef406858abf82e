/*
 * Minimal in-memory string cell whose CellType is always ExcelCellType.String, usable wherever an
 * IDataCellString is needed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using Evlalix.Model.Enums;
using Evlalix.Model.Interfaces;

namespace Evlalix.Web.Client.Components.Cells
{
    public class CellElementAsString : IDataCellString
    {
        public string ValueAsString { get; set; }

        public ExcelCellType CellType => ExcelCellType.String;
    }
}
