/*
 * Binds the registration form: required first name, last name, email and password, an optional
 * company name or id, and a confirmation that must match the password.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class RegisterViewModel
{
    [Required(ErrorMessage = "O campo obrigatório")]
    [Display(Name="Nome")]
    public string FirstName { get; set; }

    /// <summary>
    /// Required still applies even though the type is nullable, and StringLength caps the last name
    /// at 255 characters.
    /// </summary>
    [Required]
    [StringLength(255, ErrorMessage = "The last name field should have a maximum of 255 characters.")]
    [Display(Name="Sobrenome")]
    public string? LastName { get; set; }

    [Required(ErrorMessage = "O campo obrigatório")]
    [EmailAddress]
    [Display(Name="E-mail")]
    public string Email { get; set; }
    
    [Display(Name="Empresa")]
    public string? EmpresaName { get; set; }

    public int? EmpresaId { get; set; }

    [Required(ErrorMessage = "O campo obrigatório")]
    [DataType(DataType.Password)]
    [Display(Name="Senha")]
    public string Password { get; set; }

    /// <summary>
    /// Compare checks this value against Password. With no Required here, a missing confirmation
    /// still fails whenever Password is set.
    /// </summary>
    [DataType(DataType.Password)]
    [Display(Name="Confirmar senha")]
    [Compare("Password", ErrorMessage = "A senha e confirmação de senha devem ser iguais!")]
    public string? ConfirmPassword { get; set; }
    
    /// <summary>
    /// Defaults to the local time at construction, turned to text with the current culture's
    /// format.
    /// </summary>
    public string Created { get; set; } = Convert.ToString(DateTime.Now);
}
