/*
 * Stores one sales opportunity keyed by idOpt. It links a company, a client, an optional service
 * and a traffic source, and adds a contact date, scheduling and follow-up fields and notes.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class Oportunidade
{
    [Key]
    public int idOpt { get; set; }

    [Display(Name="Empresa")]
    public int idEmpresa { get; set; }
    
    [Display(Name="Cliente")]
    public int idCliente { get; set; }
    
    [Display(Name="Serviço")]
    public int? idServico { get; set; }
    
    [Display(Name="Trafego")]
    public int idTrafego { get; set; }

    [Display(Name="Contato")]
    public DateTime? dataContato { get; set; }
    
    /// <summary>
    /// agendamento is a non-nullable int, unlike the nullable followUP after it.
    /// </summary>
    [Display(Name="Agendamento")]
    public int agendamento { get; set; }
    
    [Display(Name="Follow UP")]
    public int? followUP { get; set; }
    
    /// <summary>
    /// The display format shows day/month/year with no time part.
    /// </summary>
    [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}")]
    [Display(Name="Data Follow Up")]
    public DateTime? datafollowUP { get; set; }
    public string obs { get; set; }
}
