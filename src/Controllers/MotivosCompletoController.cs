/*
 * Registers cancellation reasons from a form that pairs free-text reason wording with a type
 * chosen from Tipo_cancelamento. The GET Create builds that dropdown in ViewBag. The POST Create
 * lower-cases the wording and the type name, checks vw_motivoscancelamentos for that pair, and
 * inserts a MotivosCancelamentoAgenda only when the pair is absent. Failures render the shared
 * NotFound view with a message in ViewBag.ErrorMessage. Edit and Delete repeat the load-then-post
 * pattern on MotivosCancelamentoAgenda, redirecting to this controller's Index.
 */
using zalvono.Areas.Identity.Data;
using zalvono.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using System.Data;

namespace zalvono.Controllers
{
    public class MotivosCompletoController : Controller
    {
        private readonly ApplicationDbContext _context;

        public MotivosCompletoController(ApplicationDbContext context)
        {
            _context = context;
        }

        public IActionResult Create() // GET: MotivosCompleto/Create
        {


            // The rows only fill the dropdown, so change tracking is switched off.
            List<Tipo_cancelamento> tipo_cancelamento = _context.Tipo_cancelamento              //Buscando o id e nome da tabela de Tipo_cancelamento que criamos em models
           .AsNoTracking().ToList(); //Criando uma lista com os resultados
            List<SelectListItem> ListaTipoCancelados = new List<SelectListItem>();//Criando o espaço para o dropdown
            // The placeholder has an empty Value, so a form sent without a choice posts an empty
            // idTipo.
            ListaTipoCancelados.Add(new SelectListItem()                        //Valor do dropdown selecione 
            {
                Text = "Selecione",
                Value = ""
            });

            foreach (var item in tipo_cancelamento)                                //Juntando os valores da tabela do Tipo_cancelamento e colocando no dropdown
            {
                // The option text is the type name and the value is its id as a string, which the
                // POST turns back into a number with Convert.ToInt32.
                ListaTipoCancelados.Add(new SelectListItem()
                {
                    Text = item.tipo,
                    Value = Convert.ToString(item.id)
                });
            }
            // ViewBag lasts only for this response; the POST error paths render NotFound instead
            // of this view, so the dropdown is never rebuilt there.
            ViewBag.ListaTipoCancelados = ListaTipoCancelados;                  //Jogando os valores/dados para a view/dropdown

            return View();
        }

        [HttpPost]                               //Método que será chamado quando o botão de salvar for acionado
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("idMotivo, motivo, idTipo, tipo")] MotivoCompleto motivoscompleto)
        {//Criando método que irá chamar as informações
            // Invalid input does not redisplay the form; the shared NotFound view is shown with a
            // message.
            if (!ModelState.IsValid)
            {
                ViewBag.ErrorMessage = "Informe o motivo e o tipo!";
                return View("NotFound");
            }
            string descricao = motivoscompleto.motivo.ToLower();
            string tipo = motivoscompleto.tipo.ToLower();
            // The duplicate check keys on wording plus type name, so the same wording may be saved
            // under a different type.
            var motivo = _context.vw_motivoscancelamentos.AsNoTracking().Where(x => x.descricao.Equals(descricao) && x.tipo.Equals(tipo)).FirstOrDefault();
            if (motivo == null)
            {
                var motivo_agenda = new MotivosCancelamentoAgenda();
                motivo_agenda.descricao = motivoscompleto.motivo.ToLower();
                // Only idTipo is stored as the type; the tipo text serves just the duplicate check
                // above.
                motivo_agenda.idTipo = Convert.ToInt32(motivoscompleto.idTipo);
                _context.MotivosCancelamentoAgenda.Add(motivo_agenda);
                await _context.SaveChangesAsync();
                // On success the redirect leaves this controller for the View_Motivos listing.
                return Redirect("/View_Motivos/Index");
            }
            else
            {
                ViewBag.ErrorMessage = "Motivo já está cadastrado!";
                return View("NotFound");
            }




        }

        public async Task<IActionResult> Edit(int? id)
        {
            // A missing route id or an unset DbSet both return 404.
            if (id == null || _context.MotivosCancelamentoAgenda == null)
            {
                return NotFound();
            }

            var motivosCancelamentoAgenda = await _context.MotivosCancelamentoAgenda.FindAsync(id);
            if (motivosCancelamentoAgenda == null)
            {
                return NotFound();
            }
            return View(motivosCancelamentoAgenda);
        }

        // POST: MotivosCompleto/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("id,descricao,idTipo")] MotivosCancelamentoAgenda motivosCancelamentoAgenda)
        {
            // The route id must equal the posted id, so a mismatch returns 404 before anything is
            // written.
            if (id != motivosCancelamentoAgenda.id)
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                try
                {
                    // Update marks the attached entity's properties modified, so the whole row is
                    // written from the bound values.
                    _context.Update(motivosCancelamentoAgenda);
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    // On a concurrency conflict a row that has since vanished gives 404; otherwise
                    // the original exception is rethrown.
                    if (!MotivosCancelamentoAgendaExists(motivosCancelamentoAgenda.id))
                    {
                        return NotFound();
                    }
                    else
                    {
                        throw;
                    }
                }
                return RedirectToAction("Index");
            }
            return View(motivosCancelamentoAgenda);
        }

        // GET: MotivosCompleto/Delete/5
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

            // The GET only renders a confirmation; removal happens in the POST below.
            return View(motivosCancelamentoAgenda);
        }

        // POST: MotivosCompleto/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            if (_context.MotivosCancelamentoAgenda == null)
            {
                return Problem("Entity set 'ApplicationDbContext.MotivosCancelamentoAgenda'  is null.");
            }
            var motivosCancelamentoAgenda = await _context.MotivosCancelamentoAgenda.FindAsync(id);
            // An id already gone is not an error: SaveChangesAsync runs with nothing pending and
            // the redirect still happens.
            if (motivosCancelamentoAgenda != null)
            {
                _context.MotivosCancelamentoAgenda.Remove(motivosCancelamentoAgenda);
            }

            await _context.SaveChangesAsync();
            return RedirectToAction("Index");
        }

        private bool MotivosCancelamentoAgendaExists(int id)
        {
            // Null from an unset DbSet becomes false through GetValueOrDefault.
            return (_context.MotivosCancelamentoAgenda?.Any(e => e.id == id)).GetValueOrDefault();
        }
    }
}
