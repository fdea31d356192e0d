/*
 * Plain pair of an id and a description, with no key or display attributes.
 */
namespace zalvono.Models;

public class MotivoSimples
{
    public int id { get; set; }
    public string descricao { get; set; }
}
