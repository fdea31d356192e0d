/*
 * Stores one client's lifestyle questionnaire, keyed by id and linked through idCliente. Most
 * questions are pairs: a nullable int answer followed by nullable strings that give the detail,
 * such as which one, how often or how long. Display attributes supply the Portuguese question
 * labels for forms. Every answer field is nullable, so a question can be left unanswered.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
  public class Habito
  {
    [Key]
    public int id { get; set; }
    public int idCliente { get; set; }
    [Display(Name="Já fez algum tratamento estético anteriormente?")]
    public int? tratamentoEstetico { get; set; }
    [Display(Name="Qual?")]
    public string? tratamentoEsteticoQual { get; set; }
    [Display(Name="Ingestão de bebia alcóolica?")]
    public int? ingestaoBebAlcool { get; set; }
    [Display(Name="Com qual frequência?")]
    public string? ingestaoBebAlcoolFrequencia { get; set; }
    [Display(Name="Fuma?")]
    public int? tabagismo { get; set; }
    [Display(Name="Há quanto tempo?")]
    public string? tabagismoTempo { get; set; }
    /// <summary>
    /// The cigarette count is an integer, while tabagismoTempo above is free text.
    /// </summary>
    [Display(Name="Quantidade de cigarros por dia:")]
    public int? qtdCigarrosDia { get; set; }
    /// <summary>
    /// Water intake is counted in glasses per day, as the label says.
    /// </summary>
    [Display(Name="Ingestão de água (Quantidade copos por dia):")]
    public int? ingestaoAguaCoposDia { get; set; }
    /// <summary>
    /// alimentacao, qualidadeSono and funcionamentoIntestinal are int answers with no paired text
    /// detail.
    /// </summary>
    [Display(Name="Alimentação:")]
    public int? alimentacao { get; set; }
    [Display(Name="Pratica atividade física?")]
    public int? atividadeFisica { get; set; }
    [Display(Name="Qual?")]
    public string? atividadeFisicaQual { get; set; }
    [Display(Name="Com qual frequência?")]
    public string? atividadeFisicaFrequencia { get; set; }
    [Display(Name="Usa lentes de contato?")]
    public int? usaLentesContato { get; set; }
    [Display(Name="Exposição ao sol?")]
    public int? exposicaoSol { get; set; }
    [Display(Name="Utiliza filtro solar?")]
    public int? filtroSolar { get; set; }
    [Display(Name="Marca:")]
    public string? filtroSolarMarca { get; set; }
    /// <summary>
    /// SPF is kept as text, so it is never checked as a number.
    /// </summary>
    [Display(Name="Fator(FPS):")]
    public string? filtroSolarFPS { get; set; }
    [Display(Name="Utilização de cosmésticos?")]
    public int? utilizacaoCosmeticos { get; set; }
    [Display(Name="Qual/quais?")]
    public string? utilizacaoCosmeticosQUal { get; set; }
    [Display(Name="Qualidade do sono:")]
    public int? qualidadeSono { get; set; }
    /// <summary>
    /// Hours per night is an integer, so fractional hours cannot be stored.
    /// </summary>
    [Display(Name="Quantas horas/noite?")]
    public int? qualidadeSonoHorasNoite { get; set; }
    [Display(Name="Funcionamento intestinal:")]
    public int? funcionamentoIntestinal { get; set; }
    [Display(Name="Faz uso de anticoncepcional?")]
    public int? usaAnticoncepcional { get; set; }
    [Display(Name="Qual?")]
    public string? usaAnticoncepcionalQual { get; set; }
    [Display(Name="Gestante?")]
    public int? gestante { get; set; }
    [Display(Name="Utiliza DIU?")]
    public int? usaDIU { get; set; }
    [Display(Name="Esta amamentando?")]
    public int? amamentando { get; set; }
    [Display(Name="Tem filhos?")]
    public int? temFilhos { get; set; }
    /// <summary>
    /// temFilhosQuantos holds the count, while temFilhosIdade holds the ages as one free-text
    /// string.
    /// </summary>
    [Display(Name="Quantos?")]
    public int? temFilhosQuantos { get; set; }
    [Display(Name="Idade:")]
    public string? temFilhosIdade { get; set; }
  }

}
