/*
 * Binds the single required role name entered when creating a role.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class CreateRoleViewModel
{
    [Required]
    [Display(Name = "Nome da regra")]
    public string RoleName { get; set; }
}
