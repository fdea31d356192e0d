/*
 * A sale row for a company, pairing a product id and a service id with the quantity fields qndtPro
 * and qndtSer and a float total.
 */
using System.ComponentModel.DataAnnotations;

namespace zalvono.Models
{
    public class Venda
    {
        [Key]
        public int idVenda { get; set; }

        public int idEmpresa { get; set; }

        public int idProduto { get; set; }

        public int idServico { get; set; }

        public int qndtPro { get; set; }

        public int qndtSer { get; set; }

        public float valorFInal { get; set; }
    }
}
