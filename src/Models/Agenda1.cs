/*
 * Carries one calendar event: its start and end times, text, optional procedure, patient and
 * company ids, and a required resource id.
 */
using System;
using System.Text.Json.Serialization;

namespace zalvono.Models;

public class Agenda1
{
  public int Id { get; set; }

  public DateTime Start { get; set; }

  public DateTime End { get; set; }

  public string Text { get; set; }

  public int? procedimento { get; set; }

  public int? paciente { get; set; }

  /// <summary>
  /// System.Text.Json reads and writes ResourceId under the JSON name "resource".
  /// </summary>
  [JsonPropertyName("resource")]
  public int ResourceId { get; set; }

  public int? idEmpresa { get; set; }
}
