/*
 * A flat row tying an appointment to its company, date, a nullable nome, a presence integer, a
 * descricao text and a client id.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
    public class View_Agendamento_Volume
    {
        [Key]
        public int idAgendamento { get; set; }

        public int idEmpresa { get; set; }

        public DateOnly DATA { get; set; }

        public string ?nome { get; set; }

        public int presenca { get; set; }

        public string descricao { get; set; }

        public int idcliente { get; set; }
    }
}
