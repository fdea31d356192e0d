/*
 * Attendance view row holding only an appointment, its company and the date.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class View_Comparecimento
{
    [Key]
    public int idagendamento { get; set; }
    public int idEmpresa { get; set; }
    public DateOnly DATA { get; set; }
}
