/*
 * Stores and shows one aesthetic and surgical treatment record per client in
 * tb_tratamentoesteticocirurgico. Details and Edit look up a record by idCliente rather than by
 * the record's own id. When no record exists, they redirect to Create with the same idCliente, so
 * a client's first visit becomes a blank form for that client. Create and Edit fill ViewBag select
 * lists from the fixed yes/no choices of TipoEscolha.GetTipos, and saved forms return to the
 * ClientesCompleto details page of the client. Delete and DeleteConfirmed work by record id and
 * return to Index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using zalvono.Areas.Identity.Data;
using zalvono.Models;

namespace zalvono.Controllers
{
    public class Tratamento_EsteticoController : Controller
    {
        /// <summary>
        /// Injected per request and used by every action. All queries and saves go through this one
        /// context instance.
        /// </summary>
        private readonly ApplicationDbContext _context;

        public Tratamento_EsteticoController(ApplicationDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Builds ViewBag.ListaTipo for the Create view as ["Selecione"/"", "Sim"/"1", "Não"/"0"].
        /// It must run before View() is returned, because the view reads the list from ViewBag and
        /// nothing else fills it.
        /// </summary>
        public void viewbags()
        {
            List<tipoEscolha> items = TipoEscolha.GetTipos();

            var Lista = new List<SelectListItem>();

            // The placeholder has an empty Value, so a new form starts with no yes/no answer
            // chosen.
            Lista.Add(new SelectListItem() { Text = "Selecione", Value = "" });
            foreach (var item in items)
            {
                Lista.Add(new SelectListItem() { Text = item.Descricao, Value = item.Id });
            }

            ViewBag.ListaTipo = Lista;
        }

        // GET: Tratamento_Estetico
        public async Task<IActionResult> Index()
        {
              // Lists every record in the table with no client or company filter. A null DbSet
              // gives a Problem (HTTP 500) result instead of a view.
              return _context.tb_tratamentoesteticocirurgico != null ? 
                          View(await _context.tb_tratamentoesteticocirurgico.ToListAsync()) :
                          Problem("Entity set 'ApplicationDbContext.tb_tratamentoesteticocirurgico'  is null.");
        }

        // GET: Tratamento_Estetico/Details/5
        public async Task<IActionResult> Details(int? idCliente)
        {
            // Matches on idCliente, not on the record id. If a client has several records, only
            // the first one returned is shown. A null idCliente matches no record and falls
            // through to the redirect.
            var tratamento_Estetico = await _context.tb_tratamentoesteticocirurgico
                .FirstOrDefaultAsync(m => m.idCliente == idCliente);
            if (tratamento_Estetico == null)
            {
                // The anonymous object becomes a route value, so Create(int idCliente) receives
                // the same client id.
                return RedirectToAction("Create", "Tratamento_Estetico", new {idCliente = idCliente});

            }

            return View(tratamento_Estetico);
        }

        // GET: Tratamento_Estetico/Create
        public IActionResult Create(int idCliente)
        {
            viewbags();

            // Presets idCliente on an empty model so the form starts bound to this client. The
            // POST Bind list accepts idCliente back.
            Tratamento_Estetico tratamento_Estetico = new Tratamento_Estetico();
            tratamento_Estetico.idCliente = idCliente;


            return View(tratamento_Estetico);
        }

        // POST: Tratamento_Estetico/Create
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("id,idCliente,cirurgiaEstetica,cirurgiaEsteticaQuais,cirurgiaEsteticaTempo,cirurgiaReparadora,cirurgiaReparadoraQuais,cirurgiaReparadoraTempo,tratamentoDermatologico,tratamentoDermatologicoQuais,tratamentoDermatologicoTempo,usoAcido,usoAcidoQuais,implanteDentario,implanteDentarioQual")] Tratamento_Estetico tratamento_Estetico)
        {
            // On success, the new row is inserted and the user goes to ClientesCompleto/Details.
            // Its route value named id carries the client id, not the new record's id.
            if (ModelState.IsValid)
            {
                _context.Add(tratamento_Estetico);
                await _context.SaveChangesAsync();
                return RedirectToAction("Details", "ClientesCompleto", new { id = tratamento_Estetico.idCliente});
            }
            return View(tratamento_Estetico);
        }

        // GET: Tratamento_Estetico/Edit/5
        public async Task<IActionResult> Edit(int? idCliente)
        {
            // A missing idCliente gives 404 here. Details, by contrast, redirects to Create.
            if (idCliente == null || _context.tb_tratamentoesteticocirurgico == null)
            {
                return NotFound();
            }

            // Same first-match lookup by idCliente as Details, run synchronously. A missing record
            // sends the user to Create instead of 404.
            var tratamento_Estetico = _context.tb_tratamentoesteticocirurgico.Where(x => x.idCliente == idCliente).FirstOrDefault();
            if (tratamento_Estetico == null)
            {
                return RedirectToAction("Create", "Tratamento_Estetico", new { idCliente = idCliente });

            }
            // Builds five select lists, one per yes/no field, from the same choices. Unlike
            // viewbags, there is no "Selecione" entry. An item is marked Selected when the stored
            // field equals its Id parsed with Convert.ToInt32. Example: usoAcido = 0 marks "Não"
            // selected, leaving "Sim" unselected.
            List<tipoEscolha> items = TipoEscolha.GetTipos();

            var ListaEstetica = new List<SelectListItem>();
            var ListaReparadora = new List<SelectListItem>();
            var ListaDermatologico = new List<SelectListItem>();
            var ListaAcido = new List<SelectListItem>();
            var ListaDentario = new List<SelectListItem>();

            foreach (var item in items)
            {
                // If the stored value matches neither "1" nor "0", no item is marked Selected in
                // that list.
                if (tratamento_Estetico.cirurgiaEstetica == Convert.ToInt32(item.Id))
                {
                    ListaEstetica.Add(new SelectListItem() { Text = item.Descricao, Selected = true, Value = item.Id });
                }
                else
                {
                    ListaEstetica.Add(new SelectListItem() { Text = item.Descricao, Value = item.Id });
                }
            }
            ViewBag.ListaEstetica = ListaEstetica;

            foreach (var item in items)
            {
                if (tratamento_Estetico.cirurgiaReparadora == Convert.ToInt32(item.Id))
                {
                    ListaReparadora.Add(new SelectListItem() { Text = item.Descricao, Selected = true, Value = item.Id });
                }
                else
                {
                    ListaReparadora.Add(new SelectListItem() { Text = item.Descricao, Value = item.Id });
                }
            }
            ViewBag.ListaReparadora = ListaReparadora;

            foreach (var item in items)
            {
                if (tratamento_Estetico.tratamentoDermatologico == Convert.ToInt32(item.Id))
                {
                    ListaDermatologico.Add(new SelectListItem() { Text = item.Descricao, Selected = true, Value = item.Id });
                }
                else
                {
                    ListaDermatologico.Add(new SelectListItem() { Text = item.Descricao, Value = item.Id });
                }
            }
            ViewBag.ListaDermatologico = ListaDermatologico;

            foreach (var item in items)
            {
                if (tratamento_Estetico.usoAcido == Convert.ToInt32(item.Id))
                {
                    ListaAcido.Add(new SelectListItem() { Text = item.Descricao, Selected = true, Value = item.Id });
                }
                else
                {
                    ListaAcido.Add(new SelectListItem() { Text = item.Descricao, Value = item.Id });
                }
            }
            ViewBag.ListaAcido = ListaAcido;

            foreach (var item in items)
            {
                if (tratamento_Estetico.implanteDentario == Convert.ToInt32(item.Id))
                {
                    ListaDentario.Add(new SelectListItem() { Text = item.Descricao, Selected = true, Value = item.Id });
                }
                else
                {
                    ListaDentario.Add(new SelectListItem() { Text = item.Descricao, Value = item.Id });
                }
            }
            ViewBag.ListaDentario = ListaDentario;

            return View(tratamento_Estetico);
        }

        // POST: Tratamento_Estetico/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("id,idCliente,cirurgiaEstetica,cirurgiaEsteticaQuais,cirurgiaEsteticaTempo,cirurgiaReparadora,cirurgiaReparadoraQuais,cirurgiaReparadoraTempo,tratamentoDermatologico,tratamentoDermatologicoQuais,tratamentoDermatologicoTempo,usoAcido,usoAcidoQuais,implanteDentario,implanteDentarioQual")] Tratamento_Estetico tratamento_Estetico)
        {
            // The route id and the posted id must agree, or the post is treated as not found.
            if (id != tratamento_Estetico.id)
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                try
                {
                    // Update attaches the posted entity as modified, so SaveChanges writes all of
                    // its mapped columns from the bound values.
                    _context.Update(tratamento_Estetico);
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    // A concurrency failure on a row that no longer exists becomes 404. Any other
                    // concurrency failure is rethrown.
                    if (!Tratamento_EsteticoExists(tratamento_Estetico.id))
                    {
                        return NotFound();
                    }
                    else
                    {
                        throw;
                    }
                }
                // Builds the client details path as a string. It is the same destination Create
                // reaches with RedirectToAction.
                return Redirect("/ClientesCompleto/Details/" + tratamento_Estetico.idCliente.ToString());
            }
            return View(tratamento_Estetico);
        }

        // GET: Tratamento_Estetico/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            if (id == null || _context.tb_tratamentoesteticocirurgico == null)
            {
                return NotFound();
            }

            // Delete finds the record by its own id, unlike Details and Edit, which use idCliente.
            var tratamento_Estetico = await _context.tb_tratamentoesteticocirurgico
                .FirstOrDefaultAsync(m => m.id == id);
            if (tratamento_Estetico == null)
            {
                return NotFound();
            }

            return View(tratamento_Estetico);
        }

        // POST: Tratamento_Estetico/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            if (_context.tb_tratamentoesteticocirurgico == null)
            {
                return Problem("Entity set 'ApplicationDbContext.tb_tratamentoesteticocirurgico'  is null.");
            }
            // FindAsync looks up by primary key. If nothing is found, nothing is removed, but
            // SaveChanges still runs and the user is redirected all the same.
            var tratamento_Estetico = await _context.tb_tratamentoesteticocirurgico.FindAsync(id);
            if (tratamento_Estetico != null)
            {
                _context.tb_tratamentoesteticocirurgico.Remove(tratamento_Estetico);
            }
            
            await _context.SaveChangesAsync();
            return RedirectToAction(nameof(Index));
        }

        private bool Tratamento_EsteticoExists(int id)
        {
          // The ?. yields null when the DbSet is null, and GetValueOrDefault turns that null into
          // false.
          return (_context.tb_tratamentoesteticocirurgico?.Any(e => e.id == id)).GetValueOrDefault();
        }


        /// <summary>
        /// One yes/no choice. Id is a string so it can be used directly as SelectListItem.Value,
        /// and Edit parses it to compare with the stored int fields.
        /// </summary>
        public class tipoEscolha
        {
            public string Descricao { get; set; }
            public string Id { get; set; }
            public tipoEscolha()
            {

            }

            public tipoEscolha(string descricao, string id)
            {
                Descricao = descricao;
                Id = id;
            }

        }


        /// <summary>
        /// Returns a new list on each call, so changing one caller's list never affects another.
        /// The fixed pairs are "Sim"/"1" and "Não"/"0".
        /// </summary>
        public class TipoEscolha
        {
            public static List<tipoEscolha> GetTipos()
            {
                List<tipoEscolha> tipos = new List<tipoEscolha>()
            {
                new tipoEscolha(){Descricao = "Sim",Id = "1"},
                new tipoEscolha(){Descricao = "Não",Id = "0"},
            };
                return tipos;
            }
        }
    }
}
