/*
 * Client history view row, one per appointment, with the date, the professional, the service
 * description and a presence text.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class View_Historico
{
    [Key]
    public int idagendamento { get; set; }
    public int idCliente { get; set; }
    public DateTime dataHora { get; set; }
    public string? NomeProfissional { get; set; }
    public string? descricao { get; set; }
    public string? S_Presenca { get; set; }
}
