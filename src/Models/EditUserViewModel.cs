/*
 * Holds a user's id, required user name and email, optional first and last names, and lists of
 * claim and role strings.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class EditUserViewModel
{
    /// <summary>
    /// Both lists start empty, so a view can loop over them before any values are added.
    /// </summary>
    public EditUserViewModel()
    {
        Claims = new List<string>();
        Roles = new List<string>();
    }

    public string Id { get; set; }

    [Required]
    [Display(Name="Nome do usuário")]
    public string UserName { get; set; }

    [Required]
    [EmailAddress]
    [Display(Name="E-mail")]
    public string Email { get; set; }

    [Display(Name="Nome")]
    public string FirstName { get; set; }

    [Display(Name="Sobrenome")]
    public string LastName { get; set; }
    public List<string> Claims { get; set; }
    public IList<string> Roles { get; set; }
}
