/*
 * Stores one client keyed by idCliente and tied to a company, with a required full name and
 * optional email, RG, CPF and birth date.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
	public class Cliente
	{
		[Key]
		public int idCliente { get; set; }

		[Display(Name="Empresa")]
		public int idEmpresa { get; set; }
		
        [Display(Name="Nome Completo")]
		public string nomeCompleto { get; set; }
		
        [Display(Name="e-mail")]
        public string? email { get; set; }
		
        [Display(Name="RG")]
        public string? rg { get; set; }
		
        [Display(Name="CPF")]
        public string? cpf { get; set; }
		
        /// <summary>
        /// DateOnly holds the birth date with no time part, and it can be null.
        /// </summary>
        public DateOnly? dtNascimento { get; set; }
	}
}
