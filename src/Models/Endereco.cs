/*
 * Stores one street address for a client, keyed by idendereco and linked through idCliente.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class Endereco {
	[Key]
	public int idendereco {get; set;}
	public int idCliente {get; set;}
	public string logradouro {get; set;}
	public string bairro {get; set;}
	public string cidade {get; set;}
	public string cep {get; set;}

}
