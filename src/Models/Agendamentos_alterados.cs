/*
 * Records one changed appointment: type and reason ids, client, professional, service and company
 * ids, the cancelled date and a free-text note.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class Agendamentos_alterados
{
    [Key] public int id { get; set; }
    
    public int idTipo { get; set; }
    
    public int idMotivo { get; set; }
    
    public int idCliente { get; set; }
    
    public int idProfissional  { get; set; }
    
    public int idServico { get; set; }
    
    public int idEmpresa { get; set; }
    
    public DateTime dataCancelada { get; set; }
    
    public string observacao {get; set;}

}
