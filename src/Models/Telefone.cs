/*
 * Stores one phone number for a client, with an int tipo code for the kind of phone.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
	public class Telefone
	{
        [Key]
        public int idTelefone { get; set; }

        public int idCliente { get; set; }

        public string telefone { get; set; }

        public int tipo { get; set; }
       }
}
