/*
 * Pairs a client id with a name string.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
	public class ClienteSimples
	{
        public int idCliente { get; set; }

        public string nome { get; set; }
    }
}
