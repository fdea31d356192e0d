/*
 * Serves the follow-up pages over the vw_followUp set, limited to the company of the signed-in
 * user. The user record is found by matching the identity name against a user's Email, and its
 * EmpresaId filters listing, details and the edit checks. Editing takes two requests. The GET
 * action rebuilds a View_FollowUP from query-string values and builds a service dropdown. The POST
 * action turns the submitted row into an Oportunidade and updates that table rather than the view,
 * raising its follow-up counter and stamping the current time. Create and delete work on the view
 * set directly.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc.Rendering;
using zalvono.Areas.Identity.Data;
using zalvono.Models;
using System.Linq;
using System.Security.Claims;
using Microsoft.AspNetCore.Http;

namespace zalvono.Controllers
{
    public class View_FollowUPsController : Controller
    {
        private readonly ApplicationDbContext _context;

        public View_FollowUPsController(ApplicationDbContext context)
        {
            _context = context;
        }

        // GET: View_FollowUPs
        public async Task<IActionResult> Index()
        {
            var name = User.Identity.Name;
            // Resolves the signed-in user by comparing the identity name with the stored Email;
            // that user's EmpresaId is the company filter for the list below.
            ApplicationUser usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();
            // AsNoTracking reads the rows for display only, so the context keeps no change
            // tracking for them; only rows whose idEmpresa equals the user's company are listed.
            return _context.vw_followUp != null ?
                          View(await _context.vw_followUp.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).ToListAsync()) :
                          Problem("Entity set 'ApplicationDbContext.vw_followUp'  is null.");
        }

        // GET: View_FollowUPs/Details/5
        public async Task<IActionResult> Details(int? id)
        {
            if (id == null || _context.vw_followUp == null)
            {
                return NotFound();
            }

            var email = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == email).FirstOrDefault();
            // Both the opportunity id and the company must match, so an id belonging to another
            // company gets NotFound the same way a missing id does.
            var view_FollowUP = await _context.vw_followUp
                .FirstOrDefaultAsync(m => m.idOpt == id && m.idEmpresa == usuario.EmpresaId);
            if (view_FollowUP == null)
            {
                return NotFound();
            }

            return View(view_FollowUP);
        }

        // GET: View_FollowUPs/Create
        public IActionResult Create()
        {
            return View();
        }

        // POST: View_FollowUPs/Create
        
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("idOpt,idEmpresa,idCliente,nomeCompleto,telefone,idServico,descricao,followup,dataFollowUp")] View_FollowUP view_FollowUP)
        {
            if (ModelState.IsValid)
            {
                _context.Add(view_FollowUP);
                await _context.SaveChangesAsync();
                return RedirectToAction(nameof(Index));
            }
            return View(view_FollowUP);
        }

        /// <summary>
        /// Builds the edit form entirely from values passed in the request rather than reading the
        /// row from the database; nothing is saved here.
        /// </summary>
        public async Task<IActionResult> Edit(int? id, int? idEmpresa, int? idCliente, int? idServico, int? idTrafego,
        string telefone, string nomeCompleto, DateTime? dataContato, DateTime? dataFollowUp, int? agendamento,
        int? FollowUp, string observacao)
        {

            var email = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == email).FirstOrDefault();

            // Every service of the user's company becomes a dropdown option, and the one whose id
            // equals idServico is pre-selected. Convert.ToInt32 turns a null idServico into 0, so
            // when no service is passed, only a service with id 0 would be selected.
            var selectedValue = _context.Servicos.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).ToList();
            var items = new List<SelectListItem>();
            foreach (Servico servico in selectedValue)
            {
                if (servico.idServico == Convert.ToInt32(idServico))
                {
                    items.Add(new SelectListItem() { Text = servico.descricao, Value = Convert.ToString(servico.idServico), Selected = true });
                }
                else
                {
                    items.Add(new SelectListItem() { Text = servico.descricao, Value = Convert.ToString(servico.idServico) });
                }
            }

            // The edit view reads the options from ViewBag.ListaServico to render the service
            // dropdown.
            ViewBag.ListaServico = items;

            View_FollowUP op = new View_FollowUP();
            // A null id becomes 0 here.
            op.idOpt = Convert.ToInt32(id);
            op.idEmpresa = idEmpresa;
            op.idCliente = idCliente;
            op.idServico = idServico;
            op.idTrafego = idTrafego;
            op.telefone = telefone;
            op.dataFollowUp = dataFollowUp;
            op.nomeCompleto = nomeCompleto;
            op.agendamento = agendamento;
            op.followUp = FollowUp;
            // Convert.ToDateTime on a null dataContato gives DateTime.MinValue rather than null.
            op.dataContato = Convert.ToDateTime(dataContato);
            op.observacao = observacao;
            return View(op);
        }

        // POST: View_FollowUPs/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("idOpt,idEmpresa,idCliente,nomeCompleto,telefone,idServico,descricao,followUp,idTrafego," +
        " dataContato,dataFollowUp, agendamento, observacao")] View_FollowUP view_FollowUP)
        {
            var email = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == email).FirstOrDefault();
            // Rejects the post when the route id differs from the posted idOpt, or when no view
            // row with that id belongs to the user's company.
            if (id != view_FollowUP.idOpt || !_context.vw_followUp.Any(m => m.idOpt == id && m.idEmpresa == usuario.EmpresaId))
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                try
                {
                    // The view row itself is not saved. An Oportunidade with the same idOpt is
                    // built from it and passed to Update, which marks every property as modified,
                    // so any column not set here is written with its default value.
                    Oportunidade op = new Oportunidade();
                    op.idServico = Convert.ToInt32(view_FollowUP.idServico);
                    op.idTrafego = Convert.ToInt32(view_FollowUP.idTrafego);
                    op.idCliente = Convert.ToInt32(view_FollowUP.idCliente);
                    // The company comes from the signed-in user, not from the posted idEmpresa.
                    op.idEmpresa = usuario.EmpresaId;
                    op.idOpt = id;
                    op.dataContato = view_FollowUP.dataContato;
                    // Each saved edit counts as one more follow-up. A posted followUp of 2 is
                    // stored as 3, and a null value counts as 0 and is stored as 1. The follow-up
                    // date becomes the server's current local time.
                    op.datafollowUP = DateTime.Now;
                    op.followUP = Convert.ToInt32(view_FollowUP.followUp) + 1;
                    op.agendamento = Convert.ToInt32(view_FollowUP.agendamento);
                    op.obs = view_FollowUP.observacao;
                    _context.Oportunidades.Update(op);
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {

                    return NotFound();

                }
                return RedirectToAction(nameof(Index));
            }
            return View(view_FollowUP);
        }

        // GET: View_FollowUPs/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            // Shows the row for confirmation; the POST action below does the removal.
            if (id == null || _context.vw_followUp == null)
            {
                return NotFound();
            }

            var view_FollowUP = await _context.vw_followUp
                .FirstOrDefaultAsync(m => m.idOpt == id);
            if (view_FollowUP == null)
            {
                return NotFound();
            }

            return View(view_FollowUP);
        }

        // POST: View_FollowUPs/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            if (_context.vw_followUp == null)
            {
                return Problem("Entity set 'ApplicationDbContext.vw_followUp'  is null.");
            }
            // FindAsync searches by the view entity's key. When no row is found, nothing is
            // removed, but the save and redirect still run.
            var view_FollowUP = await _context.vw_followUp.FindAsync(id);
            if (view_FollowUP != null)
            {
                _context.vw_followUp.Remove(view_FollowUP);
            }

            await _context.SaveChangesAsync();
            return RedirectToAction(nameof(Index));
        }

        /// <summary>
        /// Reports whether any view row has this idOpt, and gives false when the set is null.
        /// </summary>
        private bool View_FollowUPExists(int id)
        {
            return _context.vw_followUp?.Any(e => e.idOpt == id) ?? false;
        }
    }
}
