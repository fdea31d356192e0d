/*
 * Exposes a JSON endpoint under api/View_Historicos that returns one client's history rows, after
 * checking that the client belongs to the signed-in user's company.
 */
using zalvono.Areas.Identity.Data;
using zalvono.Models;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace zalvono.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class View_HistoricosController : Controller
    {
        private readonly ApplicationDbContext _context;

        public View_HistoricosController(ApplicationDbContext context)
        {
            _context = context;
        }

        // GET: View_Historicos
        public async Task<IActionResult> Index()
        {
            return View();
        }


        [HttpGet("{idCliente}")]
        public IActionResult ObterHistorico(int? idCliente)
        {
            string name = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();

            // The ownership check runs first, so an unknown client or one from another company
            // gets NotFound before any history is read.
            if (!_context.Clientes.Any(x => x.idCliente == idCliente && x.idEmpresa == usuario.EmpresaId))
            {
                return NotFound();
            }

            List<View_Historico> list = _context.vw_historico.Where(a => a.idCliente == idCliente).ToList();

            // An empty history is answered with a one-item string list holding a message, not an
            // empty array, so callers must tell the two response shapes apart.
            if (list.Count == 0)
            {
                List<string> alerta = new List<string>();
                alerta.Add("Nenhum agendamento encontrado!");
                return Json(alerta);
            }
            else
            {
                return Json(list);
            }
        }
    }
}
