/*
 * Stores one client's clinical history questionnaire, keyed by id and linked through idCliente.
 * Each question is a nullable int answer, and several have a nullable string that names the
 * treatment, drug, allergy, illness or type. Display attributes supply the Portuguese labels for
 * forms, and nullable fields let a question stay unanswered.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models;

public class Historico_Clinico
{
    [Key]
    public int id { get; set; }
    public int idCliente { get; set; }
    /// <summary>
    /// An int rather than a bool, so more than two states can be stored.
    /// </summary>
    [Display(Name="Faz algum tratamento médico?")]
    public int? tratamentoMedico { get; set; }
    [Display(Name="Qual(quais)?")]
    public string? tratamentoMedicoQuais { get; set; }
    [Display(Name="Usa algum medicamento?")]
    public int? usaMedicamento { get; set; }
    [Display(Name="Qual(quais)?")]
    public string? usaMedicamentoQuais { get; set; }
    [Display(Name="Possui algum tipo de alergia?")]
    public int? possuiAlergia { get; set; }
    [Display(Name="Qual?")]
    public string? possuiAlergiaQual { get; set; }
    [Display(Name="Algum tipo de doença?")]
    public int? possuiDoenca { get; set; }
    [Display(Name="Qual?")]
    public string? possuiDoencaQual { get; set; }
    [Display(Name="Possui diabetes?")]
    public int? possuiDiabetes { get; set; }
    /// <summary>
    /// The diabetes type is free text rather than an int code.
    /// </summary>
    [Display(Name="Tipo:")]
    public string? possuiDiabetesTipo { get; set; }
    /// <summary>
    /// Epilepsy, the four disturbance questions, stress, and the cardiac and blood-pressure
    /// questions have no paired text field.
    /// </summary>
    [Display(Name="Sofre com Epilepsia/Convulsões?")]
    public int? possuiEpilepsia { get; set; }
    [Display(Name="Distúrbio gastro intestinal?")]
    public int? possuiDisturbioGastro { get; set; }
    [Display(Name="Distúrbio renal?")]
    public int? possuiDisturbioRenal { get; set; }
    [Display(Name="Distúrbio hormonal?")]
    public int? possuiDisturbioHormonal { get; set; }
    [Display(Name="Distúrbio circulatório?")]
    public int? possuiDisturbioCirculatorio { get; set; }
    [Display(Name="Estresse?")]
    public int? possuiEstresse { get; set; }
    [Display(Name="Alterações psicológicas/psiquiatras?")]
    public int? alteracoesPsicologicas { get; set; }
    [Display(Name="Qual?")]
    public string? alteracoesPsicologicasQual { get; set; }
    [Display(Name="Antecedentes oncológicos?")]
    public int? antecedentesOncologicos { get; set; }
    [Display(Name="Qual?")]
    public string? antecedentesOncologicosQual { get; set; }
    [Display(Name="Problemas cardíacos?")]
    public int? problemaCardiaco { get; set; }
    [Display(Name="Portador de marcapasso?")]
    public int? marcapasso { get; set; }
    /// <summary>
    /// hipertensao and hipotensao are separate fields, so nothing here stops both from being set.
    /// </summary>
    [Display(Name="Hipertensão?")]
    public int? hipertensao { get; set; }
    [Display(Name="Hipotensão?")]
    public int? hipotensao { get; set; }
}
