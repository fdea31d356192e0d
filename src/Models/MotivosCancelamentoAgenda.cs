/*
 * Cancellation reason row, where idTipo holds the id of its Tipo_cancelamento, labelled "Tipo".
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class MotivosCancelamentoAgenda
{
    [Key]
    public int id { get; set; }
    [Display(Name="Motivo")]
    public string descricao { get; set; }
    [Display(Name="Tipo")]
    public int idTipo { get; set; }
}
