/*
 * Holds a role's id, its required name and a list of user strings.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class EditRoleViewModel
{
    /// <summary>
    /// Users starts as an empty list, so a view can loop over it without a null check.
    /// </summary>
    public EditRoleViewModel()
    {
        Users = new List<string>();
    }

    public string Id { get; set; }
    
    [Required(ErrorMessage = "O nome da regra é obrigatório")]
    [Display(Name="Nome da Regra")]
    public string RoleName { get; set; }
    public List<string> Users { get; set; }
}
