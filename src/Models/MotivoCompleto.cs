/*
 * Pairs a reason id and text with an action type id and text, labelled "Motivo" and "Ação".
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class MotivoCompleto
{
    public int? idMotivo { get; set; }
    
    [Display(Name="Motivo")]
    public string motivo { get; set; }
    
    public int? idTipo { get; set; }
    
    [Display(Name="Ação")]
    public string tipo { get; set; }
}
