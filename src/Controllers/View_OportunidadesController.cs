/*
 * Serves the opportunity screens (list, details, create, edit, delete), each limited to the
 * company of the signed-in user. Every action first finds that user by matching the identity name
 * against the stored e-mail and uses its EmpresaId as the filter. Reads come from the
 * vw_oportunidades set, while writes build a fresh Oportunidade from the posted view model and
 * save it through the Oportunidades set. The GET Edit action does not query the record; it
 * rebuilds the view model from request values and fills ViewBag dropdowns for the yes/no decision,
 * traffic sources and services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using zalvono.Models;
using zalvono.Areas.Identity.Data;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace zalvono.Controllers
{
    public class View_OportunidadesController : Controller
    {
        /// <summary>
        /// Injected per request; every query and the Add, Update or Remove before SaveChangesAsync
        /// go through this one context.
        /// </summary>
        private readonly ApplicationDbContext _context;

        public View_OportunidadesController(ApplicationDbContext context)
        {
            _context = context;
        }

        // GET: View_Oportunidades
        public async Task<IActionResult> Index()
        {
            var emailusu = User.Identity.Name;
            // The identity name is compared with Email; when no user has that address
            // FirstOrDefault yields null and the action answers 404.
            ApplicationUser usuario = _context.Users.Where(x => x.Email == emailusu).FirstOrDefault();
            if (usuario == null)
            {
                return NotFound();
            }
            // Read-only listing, so rows are not tracked; only rows whose idEmpresa equals the
            // user's company reach the view.
            return _context.vw_oportunidades != null ?
                        View(await _context.vw_oportunidades.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).ToListAsync()) :
                        Problem("Entity set 'ApplicationDbContext.vOportunidades'  is null.");
        }

        // GET: View_Oportunidades/Details/5
        public async Task<IActionResult> Details(int? id)
        {
            if (id == null || _context.vw_oportunidades == null)
            {
                return NotFound();
            }

            var emailusu = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == emailusu).FirstOrDefault();
            if (usuario == null)
            {
                return NotFound();
            }

            // Filtering on both id and company means a record owned by another company gets the
            // same 404 as a missing one.
            var view_Oportunidade = await _context.vw_oportunidades
                .FirstOrDefaultAsync(m => m.idOpt == id && m.idEmpresa == usuario.EmpresaId);
            if (view_Oportunidade == null)
            {
                return NotFound();
            }

            return View(view_Oportunidade);
        }

        // GET: View_Oportunidades/Create
        public IActionResult Create()
        {
            return View();
        }

        // POST: View_Oportunidades/Create
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("idOpt,empresa,dataContato,trafego,nomeCompleto,telefone,servico,agendamento,idCliente,idServico,idTrafego,observacao")] View_Oportunidade view_Oportunidade)
        {
            var emailusu = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == emailusu).FirstOrDefault();
            if (usuario == null)
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                Oportunidade o = new Oportunidade();
                // Convert.ToInt32 turns a null value into 0, and for agendamento the posted "0" or
                // "1" from the decision dropdown becomes 0 or 1.
                o.idServico = System.Convert.ToInt32(view_Oportunidade.idServico);
                o.idTrafego = System.Convert.ToInt32(view_Oportunidade.idTrafego);
                o.idCliente = System.Convert.ToInt32(view_Oportunidade.idCliente);
                // The company is taken from the signed-in user, not from the form, so a created
                // record always belongs to the caller's company.
                o.idEmpresa = usuario.EmpresaId;
                o.dataContato = view_Oportunidade.dataContato;
                o.obs = view_Oportunidade.observacao;
                o.agendamento = System.Convert.ToInt32(view_Oportunidade.agendamento);
                _context.Oportunidades.Add(o);
                await _context.SaveChangesAsync();
                return RedirectToAction(nameof(Index));
            }
            return View(view_Oportunidade);
        }



        //------------------------------<Tipo list decisões >------------------------------------
        public class decisao
        {
            /// <summary>
            /// Nome is the label shown and is what GET Edit compares with the incoming agendamento
            /// text; Id is the value posted back and later parsed by Convert.ToInt32.
            /// </summary>
            public string Nome { get; set; }
            public string Id { get; set; }

            public decisao()
            {
            }

            public decisao(string nome, string id)
            {
                Nome = nome;
                Id = id;
            }
        }

        public class TipoDecisao
        {

            /// <summary>
            /// A new list is built on each call, so a caller may change it without affecting
            /// others; the order is NÃO then SIM.
            /// </summary>
            public static List<decisao> GetDecisao()
            {
                var ret = new List<decisao>()
                {
                    new decisao(){ Nome = "NÃO", Id="0" },
                    new decisao(){ Nome = "SIM", Id="1" },
                };
                return ret;
            }
        }
        //------------------------------</Tipo list decisões >------------------------------------

        // GET: View_Oportunidades/Edit/5
        public async Task<IActionResult> Edit(int? id, int? idEmpresa, int? idCliente, int? idServico,
                                              int? idTrafego, string telefone, string nomeCompleto,
                                              string email, string observacao, string servico,
                                              string trafego, DateTime? dataContato, DateTime? datafollowUP,
                                              string agendamento, int? followUp)
        {
           

            //Carregar DropDown

            //  =====================[ Lista carrega Decisao ]=======================
            var ListaDecisao = TipoDecisao.GetDecisao();
            List<SelectListItem> ListaItemDecisao = new List<SelectListItem>();

            // The empty placeholder is offered only when no current decision was passed in, so an
            // existing record never shows it.
            if (agendamento == null)
            {
                ListaItemDecisao.Add(new SelectListItem { Text = "Selecione", Value = "" });
            }

            foreach (var decisao in ListaDecisao)
            {
                // Matching is by label: agendamento "SIM" marks the item with value "1" as
                // selected; a value like "1" matches nothing, and since the placeholder was
                // skipped the browser shows the first option, NÃO.
                if (decisao.Nome.Equals(agendamento))
                {
                    ListaItemDecisao.Add(new SelectListItem { Text = decisao.Nome, Value = decisao.Id, Selected = true });
                }
                else
                {
                    ListaItemDecisao.Add(new SelectListItem { Text = decisao.Nome, Value = decisao.Id});
                }
            }
            ViewBag.ListaDecisao = ListaItemDecisao;
            //  ======================[ FIM ]===========================



            var emailusu = User.Identity.Name;
            // The company lookup is needed only from here on, because the decision list does not
            // depend on the user.
            ApplicationUser usuario = _context.Users.Where(x => x.Email == emailusu).FirstOrDefault();
            if (usuario == null)
            {
                return NotFound();
            }


            // ================ PAINEL DE CONTROLE ======================
            //<Carregar dp Trafego>
            List<Trafego> tra = _context.Trafegos.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).ToList();
            List<SelectListItem> res = new List<SelectListItem>();

            // The current source is picked by name, not id, so every source whose nome equals the
            // trafego text is marked selected.
            foreach (var item in tra)
            {
                if (!item.nome.Equals(trafego))
                {
                    res.Add(new SelectListItem { Text = item.nome, Value = System.Convert.ToString(item.id) });
                }
                else
                {
                    res.Add(new SelectListItem { Text = item.nome, Value = System.Convert.ToString(item.id), Selected = true });
                }
            }
            ViewBag.ListaTrafego = res;

            // <Carregar dp Serviço>
            List<Servico> serv = _context.Servicos.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).ToList();
            List<SelectListItem> serv_res = new List<SelectListItem>();

            // Same name-based selection as the traffic list, using descricao as the label and
            // idServico as the value.
            foreach (var item in serv)
            {
                if (!item.descricao.Equals(servico))
                {
                    serv_res.Add(new SelectListItem { Text = item.descricao, Value = System.Convert.ToString(item.idServico) });
                }
                else
                {
                    serv_res.Add(new SelectListItem { Text = item.descricao, Value = System.Convert.ToString(item.idServico), Selected = true });
                }
            }
            ViewBag.ListaServico = serv_res;

            // ==========================================================


            var view_Oportunidade = new View_Oportunidade();

            // Missing ids become 0 here, for example no id in the request gives idOpt 0, while
            // idServico and idTrafego stay nullable.
            view_Oportunidade.idOpt = System.Convert.ToInt32(id);
            view_Oportunidade.idServico = idServico;
            view_Oportunidade.idTrafego = idTrafego;
            view_Oportunidade.servico = servico;
            view_Oportunidade.trafego = trafego;
            view_Oportunidade.nomeCompleto = nomeCompleto;
            view_Oportunidade.telefone = telefone;
            view_Oportunidade.dataContato = dataContato;
            view_Oportunidade.agendamento = agendamento;
            view_Oportunidade.idCliente = System.Convert.ToInt32(idCliente);
            view_Oportunidade.idEmpresa = System.Convert.ToInt32(idEmpresa);
            view_Oportunidade.datafollowUP = datafollowUP;
            view_Oportunidade.followUp = followUp;
            view_Oportunidade.observacao = observacao;
            view_Oportunidade.email = email;
            return View(view_Oportunidade);
        }

        // POST: View_Oportunidades/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("idOpt, trafego, empresa, telefone, nomeCompleto, observacao, idEmpresa, dataContato,datafollowUP, followUp, idTrafego,idServico, agendamento, idCliente")] View_Oportunidade view_Oportunidade)
        {
            // The id in the route must equal the posted idOpt, otherwise the request is answered
            // with 404.
            if (id != view_Oportunidade.idOpt)
            {
                return NotFound();
            }

            var emailusu = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == emailusu).FirstOrDefault();
            if (usuario == null || _context.vw_oportunidades == null)
            {
                return NotFound();
            }

            // Loaded only to prove the record exists in the user's company and to supply its
            // company id, so it is not tracked.
            var existente = await _context.vw_oportunidades.AsNoTracking()
                .FirstOrDefaultAsync(m => m.idOpt == id && m.idEmpresa == usuario.EmpresaId);
            if (existente == null)
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                try
            {
                    // A detached entity is built from the form; Update marks all its properties
                    // modified, so the stored row is overwritten with these values rather than
                    // merged.
                    Oportunidade o = new Oportunidade();
                    {
                        o.idServico = System.Convert.ToInt32(view_Oportunidade.idServico);
                        o.idTrafego = System.Convert.ToInt32(view_Oportunidade.idTrafego);
                        o.idCliente = System.Convert.ToInt32(view_Oportunidade.idCliente);
                        // The company comes from the stored record, not from the posted idEmpresa,
                        // so an edit cannot move a record to another company.
                        o.idEmpresa = System.Convert.ToInt32(existente.idEmpresa);
                        o.idOpt = id;
                        o.dataContato = view_Oportunidade.dataContato;
                        o.followUP = view_Oportunidade.followUp;
                        o.datafollowUP = view_Oportunidade.datafollowUP;
                        o.obs = view_Oportunidade.observacao;
                        o.agendamento = System.Convert.ToInt32(view_Oportunidade.agendamento);
                    };
                    _context.Oportunidades.Update(o);
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    // A concurrency failure for a row that no longer exists becomes 404; any other
                    // concurrency failure is rethrown to the caller.
                    if (!View_OportunidadeExists(view_Oportunidade.idOpt))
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
            return View(view_Oportunidade);
        }

        // GET: View_Oportunidades/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            // Same lookup as Details: the confirmation page is shown only for a record of the
            // user's own company.
            if (id == null || _context.vw_oportunidades == null)
            {
                return NotFound();
            }

            var emailusu = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == emailusu).FirstOrDefault();
            if (usuario == null)
            {
                return NotFound();
            }

            var view_Oportunidade = await _context.vw_oportunidades
                .FirstOrDefaultAsync(m => m.idOpt == id && m.idEmpresa == usuario.EmpresaId);
            if (view_Oportunidade == null)
            {
                return NotFound();
            }

            return View(view_Oportunidade);
        }

        // POST: View_Oportunidades/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            if (_context.vw_oportunidades == null)
            {
                return Problem("Entity set 'ApplicationDbContext.vOportunidades'  is null.");
            }
            var emailusu = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == emailusu).FirstOrDefault();
            if (usuario == null)
            {
                return NotFound();
            }
            // The view row is looked up by key to check ownership; the matching Oportunidade is
            // then fetched by the same id and removed.
            var view_Oportunidade = await _context.vw_oportunidades.FindAsync(id);
            if (view_Oportunidade != null && view_Oportunidade.idEmpresa == usuario.EmpresaId)
            {
                _context.Oportunidades.Remove(await _context.Oportunidades.FindAsync(id));
            }
            
            // Runs even when nothing was removed, in which case there is nothing to save; either
            // way the user is sent back to the list.
            await _context.SaveChangesAsync();
            return RedirectToAction(nameof(Index));
        }

        private bool View_OportunidadeExists(int id)
        {
          // With a null set the ?. yields a null bool?, and GetValueOrDefault turns that into
          // false.
          return (_context.vw_oportunidades?.Any(e => e.idOpt == id)).GetValueOrDefault();
        }
    }
}
