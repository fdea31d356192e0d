/*
 * A flattened appointment row that carries the company, professional, client and service names and
 * the phone next to their ids. Every member except the key is nullable, so rows with gaps still
 * bind.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
    public class View_Agendamentos
    {
        [Key]
        public int idagendamento { get; set; }

        public int? idEmpresa { get; set; }

        [Display(Name = "Empresa")]
        public string ?nome { get; set; }

        public int? idProfissional { get; set; }

        [Display(Name = "Profissional")]
        public string? NomeProfissional { get; set; }

        [Display(Name = "Data e Horário")]
        public DateTime? dataHora { get; set; }

        /// <summary>
        /// Confirmation and presence each come twice: as the raw int and as a ready-made S_ string.
        /// Both forms share one display label, so a view can show either under the same heading.
        /// </summary>
        [Display(Name = "Confirmação")]
        public int? confirmacao { get; set; }

        [Display(Name = "Confirmação")]
        public string? S_confirmacao { get; set; }

        [Display(Name = "Comparecimento")]
        public int? presenca { get; set; }

        [Display(Name = "Comparecimento")]
        public string? S_Presenca { get; set; }

        public int? idcliente { get; set; }

        [Display(Name = "Cliente")]
        public string? NomeCliente { get; set; }

        public int? idServico { get; set; }

        [Display(Name = "Serviço")]
        public string? descricao { get; set; }

        public int? tempo { get; set; }

        [Display(Name = "Telefone")]
        public string? Telefone { get; set; }

        /// <summary>
        /// tipo and motivo have no Display name, so generated labels fall back to the property
        /// names.
        /// </summary>
        public string? tipo { get; set; }
        public string? motivo { get; set; }

    }
}
