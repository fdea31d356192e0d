/*
 * Carries an id with nullable confirmation and attendance integers.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class Confirmacao
{
    public int Id { get; set; }

    public int? confirmacao {get; set;}
    
    public int? presenca {get; set;}
}
