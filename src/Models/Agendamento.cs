/*
 * Stores one appointment row keyed by idagendamento. It ties a company and a time span to optional
 * client, professional and service ids, plus nullable confirmation and attendance values.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
	public class Agendamento
	{
		[Key]
		public int idagendamento { get; set; }
		public int idEmpresa { get; set; }
		public DateTime dataInicio { get; set; }
		public DateTime dataFim { get; set; }
		public int? conf_presenca { get; set; }
		public int? presenca { get; set; }
		public int? idcliente { get; set; }
		public int? idProfissional { get; set; }
		public int? idServico { get; set; }
	}
}
