/*
 * Stores one professional keyed by idProfissional, with an optional company id, a full name and a
 * crx string labelled "CRM / CRO".
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
	public class Profissional
	{
		[Key]
		public int idProfissional{ get; set; }

		public int? idEmpresa { get; set; }

    [Display(Name="Nome")]
		public string nomeCompleto { get; set; }

    [Display(Name="CRM / CRO")]
		public string crx { get; set; }
	}

}
