/*
 * Holds a filter value for a column at a given index, with an active flag; only Value can change
 * after construction, while Column, Index and Active are fixed.
 */
using System;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Models
{
    public class ColumnFiltered
    {

        public ColumnFiltered(Column column, int index, object value, bool active)
        {
            Value = value;
            Column = column;
            Index = index;
            Active = active;
        }

        public object Value { get; set; }

        public Column Column { get; private set; }

        public Int32 Index { get; private set; }

        public bool Active { get; private set; }
   
    }
}
