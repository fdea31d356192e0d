/*
 * Provides list, detail, create, edit and delete pages for MotivosCancelamentoAgenda rows through
 * the shared ApplicationDbContext. Edit and delete are two-step flows: a GET action loads the row
 * by id and renders a form or a confirmation, then an anti-forgery-checked POST writes the change
 * and redirects to Index. A missing id or missing row yields 404. A concurrency conflict during an
 * update becomes 404 only when the row has since disappeared.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using zalvono.Areas.Identity.Data;
using zalvono.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace zalvono.Controllers
{
    public class MotivosCancelamentoAgendasController : Controller
    {
        private readonly ApplicationDbContext _context;

        public MotivosCancelamentoAgendasController(ApplicationDbContext context)
        {
            _context = context;
        }

        // GET: MotivosCancelamentoAgendas
        public async Task<IActionResult> Index()
        {
              // The null check covers an unset DbSet; when it is set, the whole table is loaded
              // with no filter or paging.
              return _context.MotivosCancelamentoAgenda != null ? 
                          View(await _context.MotivosCancelamentoAgenda.ToListAsync()) :
                          Problem("Entity set 'ApplicationDbContext.MotivosCancelamentoAgenda'  is null.");
        }

        // GET: MotivosCancelamentoAgendas/Details/5
        public async Task<IActionResult> Details(int? id)
        {
            // A missing route id and an unset DbSet both end in 404 rather than an error page.
            if (id == null || _context.MotivosCancelamentoAgenda == null)
            {
                return NotFound();
            }

            // FirstOrDefaultAsync always queries the database, whereas Edit uses FindAsync, which
            // can return an instance the context already tracks without a round trip.
            var motivosCancelamentoAgenda = await _context.MotivosCancelamentoAgenda
                .FirstOrDefaultAsync(m => m.id == id);
            if (motivosCancelamentoAgenda == null)
            {
                return NotFound();
            }

            return View(motivosCancelamentoAgenda);
        }

        // GET: MotivosCancelamentoAgendas/Create
        public IActionResult Create()
        {
            return View();
        }

        // POST: MotivosCancelamentoAgendas/Create
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("id,descricao,idTipo")] MotivosCancelamentoAgenda motivosCancelamentoAgenda)
        {
            // On invalid input the form is shown again with the posted values and validation
            // messages, and nothing is saved.
            if (ModelState.IsValid)
            {
                _context.Add(motivosCancelamentoAgenda);
                await _context.SaveChangesAsync();
                return RedirectToAction(nameof(Index));
            }
            return View(motivosCancelamentoAgenda);
        }

        // GET: MotivosCancelamentoAgendas/Edit/5
        public async Task<IActionResult> Edit(int? id)
        {
            if (id == null || _context.MotivosCancelamentoAgenda == null)
            {
                return NotFound();
            }

            // FindAsync looks the row up by primary key and returns null when no row has it.
            var motivosCancelamentoAgenda = await _context.MotivosCancelamentoAgenda.FindAsync(id);
            if (motivosCancelamentoAgenda == null)
            {
                return NotFound();
            }
            return View(motivosCancelamentoAgenda);
        }

        // POST: MotivosCancelamentoAgendas/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("id,descricao,idTipo")] MotivosCancelamentoAgenda motivosCancelamentoAgenda)
        {
            // The route id must equal the posted id; a mismatch returns 404 before validation, so
            // a form cannot direct the update at another row.
            if (id != motivosCancelamentoAgenda.id)
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                try
                {
                    // Update attaches the posted object and marks its properties modified, so the
                    // row is overwritten with the bound values rather than merged with stored
                    // ones.
                    _context.Update(motivosCancelamentoAgenda);
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    // On a conflict the table is queried again: a vanished row gives 404,
                    // otherwise the original exception is rethrown.
                    if (!MotivosCancelamentoAgendaExists(motivosCancelamentoAgenda.id))
                    {
                        return NotFound();
                    }
                    else
                    {
                        throw;
                    }
                }
                return RedirectToAction(nameof(Index));
            }
            return View(motivosCancelamentoAgenda);
        }

        // GET: MotivosCancelamentoAgendas/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            if (id == null || _context.MotivosCancelamentoAgenda == null)
            {
                return NotFound();
            }

            var motivosCancelamentoAgenda = await _context.MotivosCancelamentoAgenda
                .FirstOrDefaultAsync(m => m.id == id);
            if (motivosCancelamentoAgenda == null)
            {
                return NotFound();
            }

            // The GET only shows a confirmation page; nothing is removed until the POST below.
            return View(motivosCancelamentoAgenda);
        }

        // POST: MotivosCancelamentoAgendas/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            if (_context.MotivosCancelamentoAgenda == null)
            {
                return Problem("Entity set 'ApplicationDbContext.MotivosCancelamentoAgenda'  is null.");
            }
            var motivosCancelamentoAgenda = await _context.MotivosCancelamentoAgenda.FindAsync(id);
            // An id that no longer exists is not an error: SaveChangesAsync runs with nothing
            // pending and the user still lands on Index.
            if (motivosCancelamentoAgenda != null)
            {
                _context.MotivosCancelamentoAgenda.Remove(motivosCancelamentoAgenda);
            }
            
            await _context.SaveChangesAsync();
            return RedirectToAction(nameof(Index));
        }

        private bool MotivosCancelamentoAgendaExists(int id)
        {
          // The null-conditional yields null when the set is unset, and GetValueOrDefault turns
          // that into false.
          return (_context.MotivosCancelamentoAgenda?.Any(e => e.id == id)).GetValueOrDefault();
        }
    }
}
