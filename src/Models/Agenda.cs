/*
 * Holds a professional's weekly availability as a plain model: one bool flag per weekday and a
 * start and end time pair for each day, plus a company, a professional and an optional date.
 * Nothing here links a day's flag to its time pair or checks that a start comes before its end, so
 * any such rule must be kept by the code that fills or reads the model.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Text.Json.Serialization;

namespace zalvono.Models
{
    public class Agenda
    {
        /// <summary>
        /// Nullable, so a model can exist with no company set, while idProfissional is a plain int
        /// and is 0 when not supplied.
        /// </summary>
        public int? idEmpresa { get; set; }

        [Display(Name = "Profissional")]
        public int idProfissional { get; set; }
        /// <summary>
        /// Nullable, so null when no date is bound.
        /// </summary>
        public DateOnly? data {  set; get; }

        /// <summary>
        /// Each weekday flag defaults to false, so a day is off unless set to true; the flags run
        /// segunda through domingo in the same order as the time pairs below.
        /// </summary>
        [Display(Name = "Segunda-feira")]
        public bool segunda { get; set; }

        [Display(Name = "Terça-feira")]
        public bool terca { get; set; }

        [Display(Name = "Quarta-feira")]
        public bool quarta { get; set; }

        [Display(Name = "Quinta-feira")]
        public bool quinta { get; set; }

        [Display(Name = "Sexta-feira")]
        public bool sexta { get; set; }

        [Display(Name = "Sábado")]
        public bool sabado { get; set; }

        [Display(Name = "Domingo")]
        public bool domingo { get; set; }

        /// <summary>
        /// Times are kept as strings and stored exactly as received; DisplayFormat only shapes
        /// rendering, and no parsing or range check happens in this class.
        /// </summary>
        [Display(Name = "Hora Inicial")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? segIni { get; set; }

        [Display(Name = "Hora Final")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? segFim { get; set; }

        [Display(Name = "Hora Inicial")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? terIni { get; set; }

        [Display(Name = "Hora Final")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? terFim { get; set; }

        [Display(Name = "Hora Inicial")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? quaIni { get; set; }

        [Display(Name = "Hora Final")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? quaFim { get; set; }

        [Display(Name = "Hora Inicial")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? quiIni { get; set; }

        [Display(Name = "Hora Final")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? quiFim { get; set; }

        [Display(Name = "Hora Inicial")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? sexIni { get; set; }

        [Display(Name = "Hora Final")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? sexFim { get; set; }

        [Display(Name = "Hora Inicial")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? sabIni { get; set; }

        [Display(Name = "Hora Final")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? sabFim { get; set; }

        /// <summary>
        /// Last pair, for the domingo flag; like every pair both sides are nullable, so a day may
        /// carry only a start or only an end.
        /// </summary>
        [Display(Name = "Hora Inicial")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? domIni { get; set; }

        [Display(Name = "Hora Final")]
        [DisplayFormat(DataFormatString = "{0:hh:mm tt}")]
        public string? domFim { get; set; }
    }
}
