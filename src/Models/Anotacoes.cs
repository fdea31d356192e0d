/*
 * Stores one free-text note for a client, keyed by id.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
    public class Anotacoes
    {
        [Key]
        public int id { get; set; }
        public int idCliente { get; set; }
        public string anotacao { get; set; }
    }

}
