/*
 * Lists, creates, edits and deletes Venda records, limited to the signed-in user's company.
 * Usuario() finds the ApplicationUser whose Email equals the identity name, and its EmpresaId
 * filters every read, edit and delete. Create and Edit overwrite the posted idEmpresa with that
 * id, so the company always comes from the login rather than the form. Records of another company
 * behave as absent and give NotFound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using zalvono.Areas.Identity.Data;
using zalvono.Models;

namespace zalvono.Controllers
{
    public class VendasController : Controller
    {
        private readonly ApplicationDbContext _context;

        public VendasController(ApplicationDbContext context)
        {
            _context = context;
        }

        // GET: Vendas
        public async Task<IActionResult> Index()
        {
              // Only sales whose idEmpresa matches the current user's EmpresaId are listed.
              return _context.Vendas != null ? 
                          View(await _context.Vendas.Where(x => x.idEmpresa == Usuario().EmpresaId).ToListAsync()) :
                          Problem("Entity set 'ApplicationDbContext.Vendas'  is null.");
        }

        // GET: Vendas/Details/5
        public async Task<IActionResult> Details(int? id)
        {
            if (id == null || _context.Vendas == null)
            {
                return NotFound();
            }

            // The company condition sits in the query itself. A valid idVenda from another company
            // therefore gives 404, the same as a missing one.
            var venda = await _context.Vendas
                .FirstOrDefaultAsync(m => m.idVenda == id && m.idEmpresa == Usuario().EmpresaId);
            if (venda == null)
            {
                return NotFound();
            }

            return View(venda);
        }

        // GET: Vendas/Create
        public IActionResult Create()
        {
            return View();
        }

        // POST: Vendas/Create
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("idVenda,idEmpresa,idProduto,idServico,qndtPro,qndtSer,valorFInal")] Venda venda)
        {
            // Set before validation, so any idEmpresa sent in the form is replaced by the user's
            // company.
            venda.idEmpresa = Usuario().EmpresaId;
            if (ModelState.IsValid)
            {
                _context.Add(venda);
                await _context.SaveChangesAsync();
                return RedirectToAction(nameof(Index));
            }
            return View(venda);
        }

        // GET: Vendas/Edit/5
        public async Task<IActionResult> Edit(int? id)
        {
            if (id == null || _context.Vendas == null)
            {
                return NotFound();
            }

            var venda = await _context.Vendas.FindAsync(id);
            // FindAsync loads by key only, so ownership is checked afterwards. A sale from another
            // company gives 404.
            if (venda == null || venda.idEmpresa != Usuario().EmpresaId)
            {
                return NotFound();
            }
            return View(venda);
        }

        // POST: Vendas/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("idVenda,idEmpresa,idProduto,idServico,qndtPro,qndtSer,valorFInal")] Venda venda)
        {
            // The route id must match the posted idVenda, and the sale must already exist for this
            // company. Otherwise the action returns 404 before anything is saved.
            if (id != venda.idVenda || !VendaExists(venda.idVenda))
            {
                return NotFound();
            }
            // Overwrites the posted company id, so an edit can never move a sale to another
            // company.
            venda.idEmpresa = Usuario().EmpresaId;

            if (ModelState.IsValid)
            {
                try
                {
                    _context.Update(venda);
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    // After a concurrency failure, the existence check again applies the company
                    // filter. A row deleted meanwhile gives 404, and any other failure is
                    // rethrown.
                    if (!VendaExists(venda.idVenda))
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
            return View(venda);
        }

        // GET: Vendas/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            if (id == null || _context.Vendas == null)
            {
                return NotFound();
            }

            var venda = await _context.Vendas
                .FirstOrDefaultAsync(m => m.idVenda == id && m.idEmpresa == Usuario().EmpresaId);
            if (venda == null)
            {
                return NotFound();
            }

            return View(venda);
        }

        // POST: Vendas/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            if (_context.Vendas == null)
            {
                return Problem("Entity set 'ApplicationDbContext.Vendas'  is null.");
            }
            var venda = await _context.Vendas.FindAsync(id);
            // A sale is removed only if it belongs to the user's company. Otherwise SaveChanges
            // has nothing to write and the redirect happens anyway.
            if (venda != null && venda.idEmpresa == Usuario().EmpresaId)
            {
                _context.Vendas.Remove(venda);
            }
            
            await _context.SaveChangesAsync();
            return RedirectToAction(nameof(Index));
        }

        private bool VendaExists(int id)
        {
          // Existence means present and owned by the current company. A null DbSet gives false
          // through ?. and GetValueOrDefault.
          return (_context.Vendas?.Any(e => e.idVenda == id && e.idEmpresa == Usuario().EmpresaId)).GetValueOrDefault();
        }

        /// <summary>
        /// Runs a fresh Users query on every call, so one action may query it several times. If no
        /// user has that email, it returns null and reading EmpresaId throws.
        /// </summary>
        private ApplicationUser Usuario()
        {
            var email = User.Identity.Name;
            // AsNoTracking keeps the user entity out of the change tracker, so the sale saves in
            // this controller never write it.
            return _context.Users.AsNoTracking().Where(x => x.Email == email).FirstOrDefault();
        }
    }
}
