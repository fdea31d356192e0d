/*
 * Carries one calendar event like Agenda1, but adds a Color string and has no idEmpresa.
 */
using System;
using System.Text.Json.Serialization;

namespace zalvono.Models;

public class Agenda2
{

  public int Id { get; set; }

  public DateTime Start { get; set; }

  public DateTime End { get; set; }

  public string Text { get; set; }

  public string Color { get; set; }

  public int? procedimento { get; set; }

  public int? paciente { get; set; }

  /// <summary>
  /// System.Text.Json maps ResourceId to the JSON key "resource".
  /// </summary>
  [JsonPropertyName("resource")]
  public int ResourceId { get; set; }
}
