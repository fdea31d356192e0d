/*
 * Holds one client's answers to a cosmetic-history questionnaire. Each topic pairs a nullable int
 * answer with free-text fields for which one and how long ago.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
    public class Tratamento_Estetico
    {
        [Key]
        public int id { get; set; }

        /// <summary>
        /// Links the record to a client by id only. No navigation property is declared, so loading
        /// the client is up to the caller.
        /// </summary>
        public int idCliente { get; set; }

        /// <summary>
        /// Nullable, so an unanswered question stays null instead of reading as 0. Several text
        /// fields share the label "Qual?", so a generated form tells them apart only by where they
        /// appear.
        /// </summary>
        [Display(Name = "Cirurgia Plástica Estética?")]
        public int? cirurgiaEstetica { get; set; }

        [Display(Name = "Qual?")]
        public string ?cirurgiaEsteticaQuais { get; set; }

        [Display(Name = "Há Quanto Tempo?")]
        public string ?cirurgiaEsteticaTempo { get; set; }

        [Display(Name = "Cirurgia Reparadora?")]
        public int? cirurgiaReparadora { get; set; }

        [Display(Name = "Qual?")]
        public string? cirurgiaReparadoraQuais { get; set; }

        [Display(Name = "Há Quanto Tempo?")]
        public string? cirurgiaReparadoraTempo { get; set; }

        [Display(Name = "Tratamento Dermatológico/Estético?")]
        public int? tratamentoDermatologico { get; set; }

        [Display(Name = "Qual?")]
        public string? tratamentoDermatologicoQuais { get; set; }

        [Display(Name = "Há Quanto Tempo?")]
        public string? tratamentoDermatologicoTempo { get; set; }

        [Display(Name = "Faz ou já fez uso de algum ácido?")]
        public int? usoAcido { get; set; }

        [Display(Name = "Qual?")]
        public string? usoAcidoQuais { get; set; }

        [Display(Name = "Possui Implante Dentário?")]
        public int? implanteDentario { get; set; }

        [Display(Name = "Qual?")]
        public string? implanteDentarioQual { get; set; }
    }
}
