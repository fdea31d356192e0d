/*
 * Builds the chart data for the logged-in user's company for the current month. It reads the
 * agendamentos view rows whose DATA falls in this month and year, sorted by date. It returns them
 * as two parallel lists: day labels and volumes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using zalvono.Areas.Identity.Data;
using zalvono.Models;
using System.Data;
using MySqlConnector;

namespace zalvono.Controllers
{
    public class View_Agendamentos_Grafico : Controller
    {
        private readonly ApplicationDbContext _context;

        public View_Agendamentos_Grafico(ApplicationDbContext context)
        {
            _context = context;
        }

        [HttpPost]
        public List<object> GetAgendamentos() 
        {
            // The identity name is matched against user emails. The company of the user found this
            // way (EmpresaId) limits the query to that company's rows.
            string name = User.Identity.Name;

            //Busca o usuário logado 
            ApplicationUser? usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();

            // Busca a data atual 

            DateTime mesagora = DateTime.Now;

            //Busca agendamentos 
            List<View_Agendamento_Grafico> agendamentos = _context.vw_agendamentos_grafico.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId && x.DATA.Month == mesagora.Month && x.DATA.Year == mesagora.Year).OrderBy(x => x.DATA).ToList(); 

            //Contabiliza serviços
            int cont = agendamentos.Count();

            //Cria a lista que será usada para preenchimento do gráfico 
            List<object> dados_agendamento = new List<object>();
            List<String> agendamento_data = new List<String>();
            List<int> agendamento_quantidade = new List<int>();

            //Organiza eles por data 
            for (int i = 0; i < cont; i++)
            {
                // A label carries only the day number, so a row dated on the 7th gives "Dia 7".
                // Two rows on the same day give two equal labels, one per row, and their volumes
                // are not summed.
                agendamento_data.Add("Dia " + Convert.ToString(agendamentos[i].DATA.Day) );
                agendamento_quantidade.Add(agendamentos[i].volume);
            }
            // The returned list always has exactly two entries, labels first and volumes second,
            // aligned by index. When there are no rows, both inner lists are empty but still
            // present.
            dados_agendamento.Add(agendamento_data);
            dados_agendamento.Add(agendamento_quantidade);

            return dados_agendamento;
        }
    }
}
