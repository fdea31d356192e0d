/*
 * A client row keyed by client id, joined with its company name and a phone, and carrying personal
 * details such as email, RG, CPF and birth date.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
    public class View_Cliente
    {
        [Key]
        public int idCliente { get; set; }
        public int idEmpresa { get; set; }
        public int idTelefone { get; set; }
        public string nomeEmpresa { get; set; }

        [Display(Name = "Nome")]
        public string? nomeCompleto { get; set; }

        [Display(Name = "Telefone")]
        public string? telefone { get; set; }

        public int? idTipo { get; set; }

        [Display(Name = "Tipo")]
        public string? tipo { get; set; }

        [Display(Name = "E-mail")]
        public string? email { get; set; }

        /// <summary>
        /// MaxLength caps rg at 10 and cpf at 11 characters. For validation and schema tools, an
        /// 11-character cpf fits the digits only when stored without dots or a dash.
        /// </summary>
        [Display(Name = "RG")]
        [MaxLength(10)]
        public string? rg { get; set; }

        [Display(Name = "CPF")]
        [MaxLength(11)]
        public string? cpf { get; set; }

        [Display(Name = "Data de Nascimento")]
        public DateTime? dtNascimento { get; set; }
    }
}
