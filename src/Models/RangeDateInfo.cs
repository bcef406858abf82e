using System;
using Evlalix.Model;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Models
{

    /// <summary>
    /// Date range that defaults to the last month and raises an event for each changed date.
    /// </summary>
    public class RangeDateInfo
    {
        // Eventos para cada propiedad
        public event EventHandler StartDateChanged;
        public event EventHandler EndDateChanged;

        // Eventos adicionales para comprobar si ambas fechas están seleccionadas
        public event EventHandler BothDatesSelected;

        // Propiedades con valores por defecto
        private DateTime? _startDate = DateTime.Now.AddMonths(-1);
        public DateTime? StartDate
        {
            get => _startDate;
            set
            {
                // Assigning the current value raises no events.
                if (_startDate != value)
                {
                    _startDate = value;
                    OnStartDateChanged();
                    // The per-date event fires before the both-dates check.
                    CheckBothDatesSelected();
                }
            }
        }

        private DateTime? _endDate = DateTime.Now;
        public DateTime? EndDate
        {
            get => _endDate;
            set
            {
                if (_endDate != value)
                {
                    _endDate = value;
                    OnEndDateChanged();
                    CheckBothDatesSelected();
                }
            }
        }

        // Métodos para disparar los eventos
        protected virtual void OnStartDateChanged()
        {
            StartDateChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnEndDateChanged()
        {
            EndDateChanged?.Invoke(this, EventArgs.Empty);
        }

        // Método para comprobar si ambas fechas están seleccionadas
        private void CheckBothDatesSelected()
        {
            // A null date also passes this check, because != against null is true for nullable
            // values.
            if (StartDate != Constants.MAX_DATE && EndDate != Constants.MIN_DATE)
            {
                OnBothDatesSelected();
            }
        }

        // Método para disparar el evento de "ambas fechas seleccionadas"
        protected virtual void OnBothDatesSelected()
        {
            BothDatesSelected?.Invoke(this, EventArgs.Empty);
        }

        public void Clear()
        {
            // Both dates go through the setters, so each changed date raises its events and
            // BothDatesSelected can fire twice.
            StartDate = DateTime.Now.AddMonths(-1);
            EndDate = DateTime.Now;
        }

    }

}
