/*
 * Absence view row, one per appointment, carrying the company, the date and time, the client name,
 * the phone and the service description under Portuguese display labels.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class View_Falta
{
    [Key]
    public int idagendamento { get; set; }
    public int idEmpresa { get; set; }
    public string? Empresa { get; set; }
    [Display(Name="Data")]
    public DateTime dataHora { get; set; }
    [Display(Name="Cliente")]
    public string? NomeCliente { get; set; }
    public string? Telefone { get; set; }
    [Display(Name="Serviço")]
    public string? descricao { get; set; }
}
