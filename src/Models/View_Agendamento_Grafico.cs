/*
 * A read row keyed by appointment id that holds a company id, a date-only DATA and an integer
 * volume.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
    public class View_Agendamento_Grafico
    {
        [Key]
        public int idAgendamento { get; set; }

        public int idEmpresa { get; set; }

        public DateOnly DATA { get; set; }

        public int volume { get; set; }
    }
}
