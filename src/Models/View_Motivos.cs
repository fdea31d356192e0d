/*
 * Cancellation reason view row that pairs the reason text with its action type.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class View_Motivos
{
    [Key]
    public int id { get; set; }
    [Display(Name="Motivo")]
    public string descricao { get; set; }
    [Display(Name="Ação")]
    public string tipo { get; set; }
}
