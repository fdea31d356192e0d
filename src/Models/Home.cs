/*
 * Bundles dashboard figures: appointment, attendance and follow-up counts, monthly revenue as a
 * decimal, and current, minimum and maximum temperature with an icon string.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace zalvono.Models
{
    public class Home
    {
        public int volume_agendamento { get; set; }
        public decimal faturamento_mes { get; set; }
        public int volume_comparecimento { get; set; }
        public int volume_followups { get; set; }
        public double temperatura { get; set; }
        public double temp_min { get; set; }
        public double temp_max { get; set; }
        public string icone { get; set; }
    }
}
