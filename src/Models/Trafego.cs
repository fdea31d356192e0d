/*
 * A company's traffic origin, keyed by id and displayed as "Origem".
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class Trafego
{
    [Key]
    public int id { get; set; }
    public int idEmpresa { get; set; }
    [Display(Name="Origem")]
    public string nome { get; set; }
}
