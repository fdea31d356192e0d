/*
 * Cancellation type row made of an integer key and a type name.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class Tipo_cancelamento
{
    [Key]
    public int id { get; set; }
    public string tipo { get; set; }
}
