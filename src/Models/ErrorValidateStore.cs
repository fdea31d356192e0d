/*
 * Maps error code strings to Portuguese messages through one static list of ErrorValidate pairs.
 * The codes match the error codes that ASP.NET Core Identity reports, so a caller can find a
 * message by comparing codes.
 */
using System.Security.Claims;
namespace zalvono.Models;

public class ErrorValidateStore
{   
  /// <summary>
  /// One code and description pair, and the parameterless constructor leaves both values null.
  /// </summary>
  public class ErrorValidate {
    public ErrorValidate()
    {
        
    }

    public string? ErrorCode { get; set; }

    public string? ErroDescription { get; set; }

    /// <summary>
    /// Stores both arguments as given, without any checks.
    /// </summary>
    public ErrorValidate(String ErrorCode, String ErroDescription)
    {
      this.ErrorCode = ErrorCode;
      this.ErroDescription = ErroDescription;
    }
  }
  /// <summary>
  /// A public static field shared by all callers that holds 22 entries, each with a distinct code.
  /// </summary>
  public static List<ErrorValidate> AllErrors = new List<ErrorValidate>()
  {
    new ErrorValidate("DefaultError", ""),
    new ErrorValidate("ConcurrencyFailure", ""),
    new ErrorValidate("InvalidToken", ""),
    new ErrorValidate("RecoveryCodeRedemptionFailed", ""),
    new ErrorValidate("LoginAlreadyAssociated", ""),
    new ErrorValidate("InvalidEmail", "O e-mail informado é inválido."),
    new ErrorValidate("DuplicateUserName", "Esse nome de usuário ou e-mail já está sendo usado."),
    new ErrorValidate("DuplicateEmail", "O e-mail informado já está sendo usado por outro usuário."),
    new ErrorValidate("InvalidUserName", "O nome de usuário é inválido."),
    new ErrorValidate("InvalidRoleName", "O nome informado para 'Role' é inválido."),
    new ErrorValidate("DuplicateRoleName", "Já existe uma 'Role' cadastrada com esse nome."),
    new ErrorValidate("UserAlreadyHasPassword", ""),
    new ErrorValidate("UserLockoutNotEnabled", ""),
    new ErrorValidate("UserAlreadyInRole", ""),
    new ErrorValidate("UserNotInRole", ""),
    new ErrorValidate("PasswordMismatch", "As senhas digitadas não são iguais."),
    new ErrorValidate("PasswordRequiresDigit", "A senha deve conter números."),
    new ErrorValidate("PasswordTooShort", "A senha é muito curta."),
    new ErrorValidate("PasswordRequiresUniqueChars", "A senha não deve ter caracteres duplicados."),
    new ErrorValidate("PasswordRequiresNonAlphanumeric", "A senha deve conter caracteres especiais."),
    new ErrorValidate("PasswordRequiresLower", "A senha deve conter letras minúsculas."),
    new ErrorValidate("PasswordRequiresUpper", "A senha deve conter letras maiúsculas."),
  };
}
