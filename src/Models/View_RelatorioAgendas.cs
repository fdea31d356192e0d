/*
 * Report row for changed appointments: for each id it gives the company, action type, reason,
 * cancelled date, client, professional and service, with Portuguese display labels.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class View_RelatorioAgendas
{
    [Key]
    public int id { get; set; }
    public int idEmpresa { get; set; }
    public string? Empresa { get; set; }
    [Display(Name="Ação")]
    public string? tipo { get; set; }
    [Display(Name="Motivo")]
    public string? motivo { get; set; }
    [Display(Name="Data")]
    public DateTime dataCancelada { get; set; }
    public string? Cliente { get; set; }
    public string? Profissional { get; set; }
    [Display(Name="Serviço")]
    public string? Servico { get; set; }
}
