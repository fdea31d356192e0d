/*
 * Razor Page that registers a new user tied to a chosen company, gives the user the User role and
 * signs them in. The GET and every failed POST fill the company dropdown through CarregarEmpresas,
 * because the list is not posted back with the form.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using zalvono.Areas.Identity.Data;
using zalvono.Models;

namespace zalvono.Areas.Identity.Pages.Account;

// Substitui a página de cadastro do Identity UI: o usuário escolhe a sua empresa
[AllowAnonymous]
public class RegisterModel : PageModel
{
    private readonly SignInManager<ApplicationUser> _signInManager;
    private readonly UserManager<ApplicationUser> _userManager;
    private readonly ApplicationDbContext _context;

    public RegisterModel(SignInManager<ApplicationUser> signInManager, UserManager<ApplicationUser> userManager,
        ApplicationDbContext context)
    {
        _signInManager = signInManager;
        _userManager = userManager;
        _context = context;
    }

    /// <summary>
    /// Input is filled from form fields prefixed with "Input.", such as Input.EmpresaId and
    /// Input.Password.
    /// </summary>
    [BindProperty]
    public RegisterViewModel Input { get; set; } = new RegisterViewModel();

    public List<SelectListItem> ListaEmpresa { get; set; } = new List<SelectListItem>();

    public void OnGet()
    {
        CarregarEmpresas();
    }

    public async Task<IActionResult> OnPostAsync()
    {
        if (ModelState.IsValid)
        {
            var usuario = new ApplicationUser
            {
                UserName = Input.Email,
                Email = Input.Email,
                FirstName = Input.FirstName,
                LastName = Input.LastName,
                EmpresaId = Convert.ToInt32(Input.EmpresaId)
            };

            // CreateAsync runs Identity's user and password validators, so a duplicate email or a
            // weak password comes back as errors in resultado rather than as an exception.
            var resultado = await _userManager.CreateAsync(usuario, Input.Password);
            if (resultado.Succeeded)
            {
                // The role is added only after the user row exists, and AddToRoleAsync needs a
                // role named User to exist in AspNetRoles.
                await _userManager.AddToRoleAsync(usuario, "User");
                await _signInManager.SignInAsync(usuario, isPersistent: false);
                return LocalRedirect("~/");
            }

            foreach (var erro in resultado.Errors)
            {
                // Each Identity error code is looked up in ErrorValidateStore, and when no entry
                // matches or its text is empty, Identity's own description is shown instead.
                string? descricao = ErrorValidateStore.AllErrors.FirstOrDefault(x => x.ErrorCode == erro.Code)?.ErroDescription;
                ModelState.AddModelError(string.Empty, string.IsNullOrEmpty(descricao) ? erro.Description : descricao);
            }
        }

        // This line is reached on invalid input or a failed creation, so the list is rebuilt and
        // the redisplayed form still offers every company.
        CarregarEmpresas();
        return Page();
    }

    private void CarregarEmpresas()
    {
        foreach (Empresa empresa in _context.Empresas.AsNoTracking().OrderBy(x => x.nome).ToList())
        {
            ListaEmpresa.Add(new SelectListItem { Text = empresa.nome, Value = Convert.ToString(empresa.idEmpresa) });
        }
    }
}
