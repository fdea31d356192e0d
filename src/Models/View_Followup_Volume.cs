/*
 * A per-company count row, keyed by idEmpresa and holding one qtd total.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
    public class View_Followup_Volume
    {
        [Key]
        public int idEmpresa { get; set; }
        public int qtd { get; set; }
    }
}
