using Microsoft.EntityFrameworkCore;

namespace zalvono.Models;

/// <summary>
/// Soma, por empresa e dia, dos preços dos serviços com comparecimento.
/// </summary>
[Keyless]
public class View_Faturamento
{
    public int idEmpresa { get; set; }
    public DateOnly DATA { get; set; }
    public decimal preco { get; set; }
}
