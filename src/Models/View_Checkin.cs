/*
 * An appointment row for check-in with professional and patient names, CPF, time, confirmation and
 * description. Its members are non-nullable, unlike the other appointment rows.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
    public class View_Checkin
    {
        [Key]
        public int idagendamento { get; set; }
        public string nomeProfissional { get; set; }
        public DateTime dataHora { get; set; }
        public int confirmacao { get; set; }
        public string cpf { get; set; }
        public string nomePaciente { get; set; }
        public string descricao { get; set; }
    }
}
