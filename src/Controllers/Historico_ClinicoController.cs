/*
 * Serves the pages for a client's clinical history, one record per client, looked up by the client
 * id rather than by the record's own key. A new client goes from Details or Edit to Create when no
 * record exists, and a saved Create moves on to Create of Tratamento_Estetico for the same client.
 * Every yes/no question on the forms is a drop-down built from TipoEscolha.GetTipos and passed
 * through ViewBag. Create uses one shared list with a blank first option. Edit builds a separate
 * list per question with the stored answer preselected. Delete and the concurrency check work on
 * the primary key id instead of the client id.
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
using Newtonsoft.Json;

namespace zalvono.Controllers
{
   
    /// <summary>
    /// MVC controller whose actions read and write the tb_historicoclinico set through the injected
    /// context; none of them keep state between requests other than what is placed in ViewBag for
    /// the view being returned.
    /// </summary>
    public class Historico_ClinicoController : Controller
    {
        /// <summary>
        /// Request-scoped database context supplied by dependency injection; every action reads or
        /// saves through it.
        /// </summary>
        private readonly ApplicationDbContext _context;
        /// <summary>
        /// Receives the context from the container; the controller never creates or disposes it
        /// itself.
        /// </summary>
        public Historico_ClinicoController(ApplicationDbContext context)
        {
            _context = context;
        }

        
        /// <summary>
        /// Fills ViewBag.ListaTipo with a placeholder followed by the Sim/Não options, for the
        /// Create form; it must run before every return of the Create view, because ViewBag does
        /// not survive from one request to the next.
        /// </summary>
        public void viewbags()
        {
            List<tipoEscolha> Escolhas = TipoEscolha.GetTipos();
            List<SelectListItem> sls = new List<SelectListItem>();
            // The placeholder goes first with an empty value, so the drop-down opens with no real
            // answer chosen.
            sls.Add(new SelectListItem
            {
                Text = "Selecione",
                Value = ""
            });

            // Options are added in the order GetTipos returns them, so the list ends up as
            // Selecione, Sim, Não.
            foreach (var escolha in Escolhas)
            {
                sls.Add(new SelectListItem
                {
                    Text = escolha.Descricao,
                    Value = escolha.Id
                });

            }

            // A single list is stored under one key and nothing in it is marked Selected, unlike
            // Edit, which builds one list per question.
            ViewBag.ListaTipo = sls;
        }

        // GET: Historico_Clinico
        public async Task<IActionResult> Index()
        {
            // Guards against the DbSet property being null before it is queried; a null set yields
            // a Problem response instead of an exception.
            if (_context.tb_historicoclinico != null)
            {
                // Loads every clinical-history row with no filter or paging.
                var resultado = await _context.tb_historicoclinico.ToListAsync();
                return View(resultado);
            }
            else
                return Problem("Entity set 'ApplicationDbContext.tb_historicoclinico'  is null.");

        }

        // GET: Historico_Clinico/Details/5
        public async Task<IActionResult> Details(int? idCliente)
        {
            // Looks up by idCliente, not by id, and takes the first match, so a client with more
            // than one row shows only one of them.
            var historico_Clinico = _context.tb_historicoclinico.FirstOrDefault(m => m.idCliente == idCliente);
            if (historico_Clinico == null)
            {
                // A client without a record is sent to Create with the same idCliente, so opening
                // Details for a new client starts the form instead of showing an error.
                return RedirectToAction(nameof(Create), "Historico_Clinico", new { @idCliente = idCliente });
            }
            return View(historico_Clinico);
        }

        /// <summary>
        /// Starts a blank form tied to the client; the only value set ahead of time is idCliente,
        /// which the POST binds back.
        /// </summary>
        public IActionResult Create(int idCliente)
        {
            // Populates ViewBag.ListaTipo before the view renders its drop-downs.
            viewbags();
            Historico_Clinico historico_Clinico = new Historico_Clinico();
            // Sets the client link on the new model so the form carries it back to the POST.
            historico_Clinico.idCliente = idCliente;
            return View(historico_Clinico);
        }

        // POST: Historico_Clinico/Create
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("id,idCliente,tratamentoMedico,tratamentoMedicoQuais,usaMedicamento,usaMedicamentoQuais,possuiAlergia,possuiAlergiaQual,possuiDoenca,possuiDoencaQual,possuiDiabetes,possuiDiabetesTipo,possuiEpilepsia,possuiDisturbioGastro,possuiDisturbioRenal,possuiDisturbioHormonal,possuiDisturbioCirculatorio,possuiEstresse,alteracoesPsicologicas,alteracoesPsicologicasQual,antecedentesOncologicos,antecedentesOncologicosQual,problemaCardiaco,marcapasso,hipertensao,hipotensao")] Historico_Clinico historico_Clinico)
        {
            // Saves only when binding and validation succeeded; otherwise the same model is shown
            // again with its errors.
            if (ModelState.IsValid)
            {
                _context.Add(historico_Clinico);

                // The insert happens here; id is expected to be assigned by the database when the
                // row is saved.
                await _context.SaveChangesAsync();
                // After saving, the flow continues to the Tratamento_Estetico form for the same
                // client, passing idCliente as a route value.
                return RedirectToAction(nameof(Create), "Tratamento_Estetico", new { @idCliente = historico_Clinico.idCliente });
            }
            // The drop-down list must be rebuilt before the form is redisplayed, because ViewBag
            // starts empty on every request.
            viewbags();
            return View(historico_Clinico);
        }

        // GET: Historico_Clinico/Edit/5
        public async Task<IActionResult> Edit(int? idCliente)
        {
            // A missing client id or a null DbSet yields 404 before any query runs.
            if (idCliente == null || _context.tb_historicoclinico == null)
            {
                return NotFound();
            }

            // Found by client id like Details, so the record edited is the first one stored for
            // that client.
            var historico_Clinico = _context.tb_historicoclinico.Where(x => x.idCliente == idCliente).FirstOrDefault();
            
            if (historico_Clinico == null)
            {
                // A client with no record yet goes to Create instead of an empty edit form.
                return RedirectToAction(nameof(Create), "Historico_Clinico", new { @idCliente = idCliente });
            }
            // The Sim/Não options are fetched once and reused by every loop below.
            List<tipoEscolha> Escolhas = TipoEscolha.GetTipos();
            List<SelectListItem> sls = new List<SelectListItem>();
            // Each question gets its own list because the Selected flag is stored on the
            // SelectListItem objects; one shared list would carry one question's selection into
            // the others.
            List<SelectListItem> sls1 = new List<SelectListItem>();
            List<SelectListItem> sls2 = new List<SelectListItem>();
            List<SelectListItem> sls3 = new List<SelectListItem>();
            List<SelectListItem> sls4 = new List<SelectListItem>();
            List<SelectListItem> sls5 = new List<SelectListItem>();
            List<SelectListItem> sls6 = new List<SelectListItem>();
            List<SelectListItem> sls7 = new List<SelectListItem>();
            List<SelectListItem> sls8 = new List<SelectListItem>();
            List<SelectListItem> sls9 = new List<SelectListItem>();
            List<SelectListItem> sls10 = new List<SelectListItem>();
            List<SelectListItem> sls11 = new List<SelectListItem>();
            List<SelectListItem> sls12 = new List<SelectListItem>();
            List<SelectListItem> sls13 = new List<SelectListItem>();
            List<SelectListItem> sls14 = new List<SelectListItem>();
            List<SelectListItem> sls15 = new List<SelectListItem>();
            List<SelectListItem> sls16 = new List<SelectListItem>();

            // Marks as Selected the option whose Id, converted to int, equals the stored answer.
            // If tratamentoMedico is 1, "Sim" is selected and "Não" is not; if the stored value is
            // neither 0 nor 1, no option is selected. Unlike Create, these lists have no
            // "Selecione" placeholder.
            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.tratamentoMedico == Convert.ToInt32(escolha.Id))
                {
                    sls.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            // Each ViewBag key holds the list for one question, so the Edit view must read the
            // matching key for each field.
            ViewBag.ListaTratamento = sls;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.usaMedicamento == Convert.ToInt32(escolha.Id))
                {
                    sls1.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls1.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            // The same pattern repeats for each yes/no field, changing only the property compared
            // and the list and ViewBag key it fills.
            ViewBag.ListaMedicamento = sls1;
            
            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.possuiAlergia == Convert.ToInt32(escolha.Id))
                {
                    sls2.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls2.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            ViewBag.ListaAlergia = sls2;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.possuiDoenca == Convert.ToInt32(escolha.Id))
                {
                    sls3.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls3.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            ViewBag.ListaDoenca = sls3;

            foreach (var escolha in Escolhas)
            {
                // For possuiDiabetes, only the yes/no answer is preselected here; the related
                // possuiDiabetesTipo field is not turned into a list.
                if (historico_Clinico.possuiDiabetes == Convert.ToInt32(escolha.Id))
                {
                    sls4.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls4.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            // The free-text companions such as possuiAlergiaQual or possuiDoencaQual get no list;
            // they reach the view only through the model.
            ViewBag.ListaDiabetes = sls4;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.possuiEpilepsia == Convert.ToInt32(escolha.Id))
                {
                    sls5.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls5.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            ViewBag.ListaEpilepsia = sls5;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.possuiDisturbioGastro == Convert.ToInt32(escolha.Id))
                {
                    sls6.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls6.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            ViewBag.ListaGastro = sls6;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.possuiDisturbioRenal == Convert.ToInt32(escolha.Id))
                {
                    sls7.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls7.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            ViewBag.ListaRenal = sls7;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.possuiDisturbioHormonal == Convert.ToInt32(escolha.Id))
                {
                    sls8.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls8.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            ViewBag.ListaHormonal = sls8;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.possuiDisturbioCirculatorio == Convert.ToInt32(escolha.Id))
                {
                    sls9.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls9.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            ViewBag.ListaCirculatorio = sls9;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.possuiEstresse == Convert.ToInt32(escolha.Id))
                {
                    sls10.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls10.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            // possuiEstresse has no matching free-text field in the bound properties, so only this
            // list carries it.
            ViewBag.ListaEstresse = sls10;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.alteracoesPsicologicas == Convert.ToInt32(escolha.Id))
                {
                    sls11.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls11.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            ViewBag.ListaPsicologica = sls11;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.antecedentesOncologicos == Convert.ToInt32(escolha.Id))
                {
                    sls12.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls12.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            // The oncology answer has a free-text companion, antecedentesOncologicosQual, which
            // the view gets from the model rather than from ViewBag.
            ViewBag.ListaOncologico = sls12;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.problemaCardiaco == Convert.ToInt32(escolha.Id))
                {
                    sls13.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls13.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            ViewBag.ListaCardiaco = sls13;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.marcapasso == Convert.ToInt32(escolha.Id))
                {
                    sls14.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls14.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            // Pacemaker, hypertension and hypotension follow the same pattern and have no
            // free-text companions among the bound properties.
            ViewBag.ListaMarcapasso = sls14;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.hipertensao == Convert.ToInt32(escolha.Id))
                {
                    sls15.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls15.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            ViewBag.ListaHipertensao = sls15;

            foreach (var escolha in Escolhas)
            {
                if (historico_Clinico.hipotensao == Convert.ToInt32(escolha.Id))
                {
                    sls16.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Selected = true,
                        Value = escolha.Id
                    });
                }
                else
                {
                    sls16.Add(new SelectListItem
                    {
                        Text = escolha.Descricao,
                        Value = escolha.Id
                    });
                }
            }

            // All seventeen lists must be set before the view renders; a missing key leaves that
            // drop-down without options.
            ViewBag.ListaHipotensao = sls16;
            // The view receives the stored entity, whose values match the options marked Selected
            // above.
            return View(historico_Clinico);
        }

        // POST: Historico_Clinico/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("id,idCliente,tratamentoMedico,tratamentoMedicoQuais,usaMedicamento,usaMedicamentoQuais,possuiAlergia,possuiAlergiaQual,possuiDoenca,possuiDoencaQual,possuiDiabetes,possuiDiabetesTipo,possuiEpilepsia,possuiDisturbioGastro,possuiDisturbioRenal,possuiDisturbioHormonal,possuiDisturbioCirculatorio,possuiEstresse,alteracoesPsicologicas,alteracoesPsicologicasQual,antecedentesOncologicos,antecedentesOncologicosQual,problemaCardiaco,marcapasso,hipertensao,hipotensao")] Historico_Clinico historico_Clinico)
        {
            // The route id must match the id posted in the form; a mismatch returns 404 and
            // nothing is saved.
            if (id != historico_Clinico.id)
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                try
                {
                    // Update attaches the posted object and marks it modified, so the saved row
                    // takes the bound values for every property.
                    _context.Update(historico_Clinico);
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    // On a concurrency conflict, a row that no longer exists becomes 404; if the
                    // row still exists, the exception is rethrown unchanged.
                    if (!Historico_ClinicoExists(historico_Clinico.id))
                    {
                        return NotFound();
                    }
                    else
                    {
                        throw;
                    }
                }
                // The return address to the client's full details page is built as a fixed path
                // plus idCliente, not through routing.
                string link = "/ClientesCompleto/Details/" + historico_Clinico.idCliente.ToString();
                return Redirect(link);
            }
            // An invalid post calls the GET Edit action with the client id, which rebuilds all the
            // ViewBag lists. The form is then filled from the stored record read again from the
            // database, not from the values just posted.
            return await Edit(historico_Clinico.idCliente);
        }

        // GET: Historico_Clinico/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            // Delete works on the record's own id, not on idCliente as Details and Edit do.
            if (id == null || _context.tb_historicoclinico == null)
            {
                return NotFound();
            }

            // Looks up the row by primary key so the confirmation page can show it before anything
            // is removed.
            var historico_Clinico = await _context.tb_historicoclinico
                .FirstOrDefaultAsync(m => m.id == id);
            // An id with no matching row returns 404, so only existing records reach the
            // confirmation view.
            if (historico_Clinico == null)
            {
                return NotFound();
            }

            return View(historico_Clinico);
        }

        // POST: Historico_Clinico/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            // The same null-set guard as Index, answered with a Problem response.
            if (_context.tb_historicoclinico == null)
            {
                return Problem("Entity set 'ApplicationDbContext.tb_historicoclinico'  is null.");
            }
            // FindAsync looks up by primary key and can return an entity the context is already
            // tracking without querying the database again.
            var historico_Clinico = await _context.tb_historicoclinico.FindAsync(id);
            // A row that is already gone is not an error; SaveChangesAsync then has nothing to
            // write and the redirect still happens.
            if (historico_Clinico != null)
            {
                _context.tb_historicoclinico.Remove(historico_Clinico);
            }
            
            await _context.SaveChangesAsync();
            // Both outcomes end on the Index list.
            return RedirectToAction(nameof(Index));
        }

        /// <summary>
        /// Used only after a concurrency failure in Edit, to decide between 404 and rethrowing.
        /// </summary>
        private bool Historico_ClinicoExists(int id)
        {
          // The null-conditional makes the result a nullable bool, and GetValueOrDefault turns a
          // null DbSet into false.
          return (_context.tb_historicoclinico?.Any(e => e.id == id)).GetValueOrDefault();
        }

        /// <summary>
        /// One drop-down option: a display text and an Id kept as a string, because
        /// SelectListItem.Value is a string; Edit converts Id back to int to compare it with the
        /// stored answers.
        /// </summary>
        public class tipoEscolha
        {
            public string Descricao { get; set; }
            public string Id { get; set; }

            public tipoEscolha()
            {
            }

            /// <summary>
            /// Lets an option be built in one call; GetTipos uses object initializers instead.
            /// </summary>
            public tipoEscolha(string descricao, string id)
            {
                Descricao = descricao;
                Id = id;
            }
        }

        /// <summary>
        /// Single source of the yes/no choices used by both Create and Edit, so changing them here
        /// changes every drop-down.
        /// </summary>
        public class TipoEscolha
        {
            /// <summary>
            /// Returns a new list on every call, so a caller that changes its list does not affect
            /// later calls.
            /// </summary>
            public static List<tipoEscolha> GetTipos()
            {
                // The order of the entries sets the order in the drop-downs, and the Id strings
                // must parse as int for the comparisons in Edit; "Sim" is 1 and "Não" is 0.
                List<tipoEscolha> tipos = new List<tipoEscolha>
                {
                    new tipoEscolha { Descricao = "Sim", Id = "1" },
                    new tipoEscolha { Descricao = "Não", Id = "0" }
                };
                return tipos;
            }
        }
    }
}
