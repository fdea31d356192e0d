/*
 * Gathers client, phone, company, origin, service and identity fields into one flat model with
 * Portuguese display labels. Most ids are nullable, so the model can hold a client that has not
 * been saved yet or has no phone.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
	public class ClienteCompleto
	{
        public int? idCliente { get; set; }
        
        public int? idTelefone { get; set; }
        
        public int? idEmpresa { get; set; }
        
        [Display(Name="Empresa")]
        public string? Empresa { get; set; }
        
        [Display(Name="Nome Completo")]
        public string nomeCompleto { get; set; }
        
        [Display(Name="E-mail")]
        public string email { get; set; }
        
        [Display(Name="Telefone")]
        public string? telefone { get; set; }
        
        [Display(Name="Origem")]
        public int idTrafego { get; set; }
        
        [Display(Name="Serviço")]
        public int? idServico { get; set; }
        
        [Display(Name="Tipo de Telefone")]
        public string? tipo { get; set; }
        
        public int? idTipo { get; set; }
        
        [Display(Name="Agendamento")]
        public int? agendamento { get; set; }
        public int? entrada { get; set; }
        
        [Display(Name="RG")]
        [MaxLength(10)]        
        public string? rg { get; set; }
        
        [Display(Name="CPF")]
        [MaxLength(11)]        
        public string? cpf { get; set; }

        /// <summary>
        /// The birth date is kept as text here, unlike the DateOnly field in Cliente.
        /// </summary>
        [Display(Name="Data de Nascimento")]
        public string? dtNascimento { get; set; }
    }
}
