/*
 * Builds the revenue chart data for the logged-in user's company for the current month. It takes
 * the faturamento view rows whose DATA is in this month and year, sorted by date. It returns a
 * list holding exactly two index-aligned lists: "Dia N" labels and prices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using zalvono.Areas.Identity.Data;
using zalvono.Models;

namespace zalvono.Controllers
{
    public class View_FaturamentosController : Controller
    {
        private readonly ApplicationDbContext _context;

        public View_FaturamentosController(ApplicationDbContext context)
        {
            _context = context;
        }

        [HttpPost]
        public List<object> GetFaturamento() 
        {
                        string name = User.Identity.Name;

            //Busca o usuário logado 
            ApplicationUser? usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();

            // Busca a data atual 

            DateTime mesagora = DateTime.Now;

            //Busca faturamento 
            List<View_Faturamento> faturamentos = _context.vw_faturamento.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId && x.DATA.Month == mesagora.Month && x.DATA.Year == mesagora.Year).OrderBy(x => x.DATA).ToList(); 

            //Contabiliza faturamento
            int cont = faturamentos.Count();

            //Cria a lista que será usada para preenchimento do gráfico 
            List<object> dados_faturamento = new List<object>();
            List<String> faturamento_data = new List<String>();
            // Prices stay decimal, so the values reach the chart without floating-point rounding.
            List<decimal> faturamento_preco = new List<decimal>();

            //Organiza eles por data 
            for (int i = 0; i < cont; i++)
            {
                // One label per row, so two rows on the same day produce two "Dia N" labels with
                // separate prices, not a daily total.
                faturamento_data.Add("Dia " + Convert.ToString(faturamentos[i].DATA.Day) );
                faturamento_preco.Add(faturamentos[i].preco);
            }
            // Labels go first and prices second. With no rows this month, both lists are still
            // added, just empty.
            dados_faturamento.Add(faturamento_data);
            dados_faturamento.Add(faturamento_preco);

            return dados_faturamento;
        }
    }
}
