/*
 * Provides list, details, create, edit and delete pages over the vw_motivoscancelamentos set, plus
 * a JSON endpoint that returns every reason as an id and a description. Each GET action loads a
 * row by id and shows it. Each POST action validates the input, saves through the shared context
 * and redirects to Index. The endpoint reads all rows without any company filter and copies them
 * into lightweight objects.
 */
using zalvono.Areas.Identity.Data;
using zalvono.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Security.Claims;

namespace zalvono.Controllers
{
    public class View_MotivosController : Controller
    {
        private readonly ApplicationDbContext _context;

        public View_MotivosController(ApplicationDbContext context)
        {
            _context = context;
        }

        // GET: View_Motivos
        public async Task<IActionResult> Index()
        {
            // When the DbSet property is null, a Problem response with status 500 is returned
            // instead of the list.
            return _context.vw_motivoscancelamentos != null ?
                        View(await _context.vw_motivoscancelamentos.ToListAsync()) :
                        Problem("Entity set 'ApplicationDbContext.vw_motivoscancelamentos'  is null.");
        }

        // GET: View_Motivos/Details/5
        public async Task<IActionResult> Details(int? id)
        {
            if (id == null || _context.vw_motivoscancelamentos == null)
            {
                return NotFound();
            }

            // Details and Delete read with FirstOrDefaultAsync on id, while Edit and
            // DeleteConfirmed use FindAsync, which first checks entities the context already
            // tracks before querying.
            var view_Motivos = await _context.vw_motivoscancelamentos
                .FirstOrDefaultAsync(m => m.id == id);
            if (view_Motivos == null)
            {
                return NotFound();
            }

            return View(view_Motivos);
        }

        // GET: View_Motivos/Create
        public IActionResult Create()
        {
            return View();
        }

        // POST: View_Motivos/Create
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("id,descricao,tipo")] View_Motivos view_Motivos)
        {
            // Invalid input redisplays the form with the posted values and validation messages;
            // valid input is inserted and the browser is redirected to the list.
            if (ModelState.IsValid)
            {
                _context.Add(view_Motivos);
                await _context.SaveChangesAsync();
                return RedirectToAction(nameof(Index));
            }
            return View(view_Motivos);
        }

        // GET: View_Motivos/Edit/5
        public async Task<IActionResult> Edit(int? id)
        {
            if (id == null || _context.vw_motivoscancelamentos == null)
            {
                return NotFound();
            }

            var view_Motivos = await _context.vw_motivoscancelamentos.FindAsync(id);
            if (view_Motivos == null)
            {
                return NotFound();
            }
            return View(view_Motivos);
        }

        // POST: View_Motivos/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("id,descricao,tipo")] View_Motivos view_Motivos)
        {
            // A route id that differs from the posted id is treated as not found, so a form cannot
            // update a row other than the one its URL names.
            if (id != view_Motivos.id)
            {
                return NotFound();
            }
            if (ModelState.IsValid)
            {
                try
                {
                    // Update attaches the posted object as modified, so every mapped property is
                    // written from the bound form values.
                    _context.Update(view_Motivos);
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    // When the save fails on concurrency, a row that no longer exists becomes
                    // NotFound; if the row still exists, the exception is rethrown.
                    if (!View_MotivosExists(view_Motivos.id))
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
            return View(view_Motivos);
        }

        // GET: View_Motivos/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            if (id == null || _context.vw_motivoscancelamentos == null)
            {
                return NotFound();
            }

            var view_Motivos = await _context.vw_motivoscancelamentos
                .FirstOrDefaultAsync(m => m.id == id);
            if (view_Motivos == null)
            {
                return NotFound();
            }

            return View(view_Motivos);
        }

        // POST: View_Motivos/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            if (_context.vw_motivoscancelamentos == null)
            {
                return Problem("Entity set 'ApplicationDbContext.vw_motivoscancelamentos'  is null.");
            }
            var view_Motivos = await _context.vw_motivoscancelamentos.FindAsync(id);
            if (view_Motivos != null)
            {
                _context.vw_motivoscancelamentos.Remove(view_Motivos);
            }

            await _context.SaveChangesAsync();
            return RedirectToAction(nameof(Index));
        }

        /// <summary>
        /// The action-level route makes this reachable at api/View_Motivos, separate from the
        /// conventional page routes, and the result is serialized as JSON.
        /// </summary>
        [Route("api/[controller]")]
        [HttpGet]
        public async Task<ActionResult<IEnumerable<MotivoSimples>>> GetMotivos()
        {
            var name = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();

            List<MotivoSimples> lista = new List<MotivoSimples>();

            if (_context.vw_motivoscancelamentos == null)
            {
                return NotFound();

            }
            try
            {
                // The rows are read without tracking because they are only copied: each
                // MotivoSimples receives just id and descricao.
                List<View_Motivos> motivos = _context.vw_motivoscancelamentos.AsNoTracking().ToList();

                foreach (View_Motivos motivosdet in motivos)
                {
                    MotivoSimples simples = new MotivoSimples();

                    simples.id = motivosdet.id;
                    simples.descricao = motivosdet.descricao;

                    lista.Add(simples);
                }
            }
            catch (Exception e)
            {
                // Any read failure is written to the console and rethrown, so the caller still
                // receives the error.
                Console.WriteLine(e);
                throw;
            }
            

            // The list converts implicitly to the ActionResult and becomes the response body; with
            // no rows it is an empty array.
            return lista;
        }

        /// <summary>
        /// Used by the Edit POST concurrency handler; returns false when the set is null.
        /// </summary>
        private bool View_MotivosExists(int id)
        {
            return _context.vw_motivoscancelamentos?.Any(e => e.id == id) ?? false;
        }
    }
}
