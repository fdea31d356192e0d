/*
 * A follow-up row tying an opportunity id to a client, phone, service and idTrafego, with a
 * nullable follow-up flag, its date and an observation.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
    public class View_FollowUP
    {
        [Key]
        public int idOpt { get; set; }

        public int? idEmpresa { get; set; }

        public int? idCliente { get; set; }

        [Display(Name = "Cliente")]
        public string ?nomeCompleto { get; set; }

        [Display(Name = "Telefone")]
        public string ?telefone { get; set; }

        /// <summary>
        /// agendamento is an int? here, but View_Oportunidade holds it as a string.
        /// </summary>
        [Display(Name = "Agendamento")]
        public int? agendamento { get; set; }

        public int? idServico { get; set; }

        public int? idTrafego { get; set; }

        [Display(Name = "Serviço")]
        public string ?descricao { get; set; }

        [Display(Name = "Follow UP")]
        public int? followUp { get; set; }

        [Display(Name = "Data do Follow UP")]
        public DateTime? dataFollowUp { get; set; }
        /// <summary>
        /// Unlike dataFollowUp, dataContato is non-nullable, so an unset value reads as
        /// DateTime.MinValue instead of null.
        /// </summary>
        public DateTime dataContato { get; set; }

        public string? observacao { get; set; }

    }
}
