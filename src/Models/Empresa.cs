/*
 * Stores one company keyed by idEmpresa, with a name and an optional filial number.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
	public class Empresa
	{
		[Key]
		public int idEmpresa { get; set; }

        [Display(Name="Nome da Empresa")]
		public string nome { get; set; }

        [Display(Name="Filial")]
		public int? filial { get; set; }
	}
}
