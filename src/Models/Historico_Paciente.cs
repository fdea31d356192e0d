/*
 * Records one treatment session for a client: professional and service ids, session and area text,
 * a date and a non-nullable visto integer.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
  public class Historico_Paciente
  {
    [Key]
    public int id { get; set; }

    public int idCliente { get; set; }

    public int idprofissional { get; set; }

    public int idservico { get; set; }

    public string sessao { get; set; }

    public string area { get; set; }

    public DateTime data { get; set; }
    
    public int visto { get; set; }

  }
}
