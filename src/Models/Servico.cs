using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class Servico
{
    [Key]
    public int idServico { get; set; }
    public int idEmpresa { get; set; }
    [Display(Name="Serviço")]
    public string descricao { get; set; }
    /// <summary>
    /// Duração do serviço em minutos.
    /// </summary>
    public int tempo { get; set; }
}
