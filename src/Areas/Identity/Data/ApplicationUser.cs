/*
 * An Identity user extended with a first name, a last name and the numeric id of its company.
 */
using Microsoft.AspNetCore.Identity;

namespace zalvono.Areas.Identity.Data;

public class ApplicationUser : IdentityUser
{
    public int EmpresaId { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
}
