/*
 * An opportunity row for listings that combines company, traffic, client, service and email text
 * with their ids, plus follow-up state, scheduling text and an observation.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
    public class View_Oportunidade
    {
        [Key]
        public int idOpt { get; set; }

        [Display(Name = "Empresa")]
        public string? empresa { get; set; }
        public int? idEmpresa { get; set; }

        /// <summary>
        /// The DisplayFormat shows dataContato as a two-digit day, two-digit month and four-digit
        /// year. datafollowUP has no format, so it renders with the default date and time.
        /// </summary>
        [Display(Name = "Contato")]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}")]
        public DateTime? dataContato { get; set; }

        [Display(Name = "Trafego")]
        public string? trafego { get; set; }
        public int? idTrafego { get; set; }

        [Display(Name = "Cliente")]
        public string ?nomeCompleto { get; set; }
        public int? idCliente { get; set; }
        public string ?telefone { get; set; }

        [Display(Name = "Serviço")]
        public string ?servico { get; set; }
        
        public int? idServico { get; set; }


        [Display(Name = "FollowUp")]
        public int? followUp { get; set; }

        [Display(Name = "Data do Follow UP")]
        public DateTime? datafollowUP { get; set; }

        /// <summary>
        /// agendamento is a string here, while View_FollowUP keeps the same label on an int?.
        /// </summary>
        [Display(Name = "Agendamento")]
        public string ?agendamento { get; set; }

        [Display(Name = "Observação")]
        public string ?observacao { get; set; }

        [Display(Name = "Email")]
        public string ?email { get; set; }




    }
}
