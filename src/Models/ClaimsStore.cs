/*
 * Exposes a static list of three role-management claims, each using the same text for its type and
 * value.
 */
using System.Security.Claims;

namespace zalvono.Models;

public static class ClaimsStore
{

    public static List<Claim> AllClaims = new List<Claim>()
    {
        new Claim("Create Role", "Create Role"),
        new Claim("Edit Role", "Edit Role"),
        new Claim("Delete Role", "Delete Role")
    };


}
