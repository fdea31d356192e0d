/*
 * MVC controller for a client's habits record in tb_habitos, always looked up as the first row
 * whose idCliente matches. Details and the GET Edit both send the browser to Create when the
 * client has no row, and a successful Create or Edit returns to the client's page in
 * ClientesCompleto. viewbags must run before any form view is rendered, including after a failed
 * POST, because the dropdown lists are built only there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using zalvono.Areas.Identity.Data;
using zalvono.Models;
using static zalvono.Controllers.Historico_ClinicoController;

namespace zalvono.Controllers
{
    public class HabitosController : Controller
    {
        private readonly ApplicationDbContext _context;

        public HabitosController(ApplicationDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Stores three dropdown lists in ViewBag, each choice saved as its string id, so "Boa" is
        /// stored as 0 and "Péssima" as 2.
        /// </summary>
        public void viewbags()
        {
            ViewBag.ListaTipo = Lista(TipoEscolha.GetTipos());

            // Alimentação e qualidade do sono
            ViewBag.ListaQualidade = Lista(new List<tipoEscolha>()
            {
                new tipoEscolha("Boa", "0"),
                new tipoEscolha("Regular", "1"),
                new tipoEscolha("Péssima", "2"),
            });

            // Intestinal function reuses ids 0 and 1 from the quality list but gives 2 to
            // constipation, so the same number reads differently depending on the field.
            ViewBag.ListaIntestinal = Lista(new List<tipoEscolha>()
            {
                new tipoEscolha("Boa", "0"),
                new tipoEscolha("Regular", "1"),
                new tipoEscolha("Constipação Intestinal (Intestino Preso)", "2"),
            });
        }

        /// <summary>
        /// Puts an empty-valued "Selecione" entry first, so the three-item quality list yields four
        /// options with the values "", "0", "1" and "2".
        /// </summary>
        private static List<SelectListItem> Lista(List<tipoEscolha> items)
        {
            var lista = new List<SelectListItem>();

            lista.Add(new SelectListItem() { Text = "Selecione", Value = "" });
            foreach (var item in items)
            {
                lista.Add(new SelectListItem() { Text = item.Descricao, Value = item.Id });
            }

            return lista;
        }

        // GET: Habitos/Details?idCliente=5
        public async Task<IActionResult> Details(int? idCliente)
        {
            var habito = await _context.tb_habitos
                .FirstOrDefaultAsync(m => m.idCliente == idCliente);
            if (habito == null)
            {
                // When the client has no record yet, Create opens with the client id in the query
                // string, as in /Habitos/Create?idCliente=N.
                return RedirectToAction("Create", "Habitos", new { idCliente = idCliente });
            }

            return View(habito);
        }

        // GET: Habitos/Create
        public IActionResult Create(int idCliente)
        {
            viewbags();

            // The new Habito carries only the client id, which the form posts back so the saved
            // row is linked to that client.
            Habito habito = new Habito();
            habito.idCliente = idCliente;

            return View(habito);
        }

        // POST: Habitos/Create
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("id,idCliente,tratamentoEstetico,tratamentoEsteticoQual,ingestaoBebAlcool,ingestaoBebAlcoolFrequencia,tabagismo,tabagismoTempo,qtdCigarrosDia,ingestaoAguaCoposDia,alimentacao,atividadeFisica,atividadeFisicaQual,atividadeFisicaFrequencia,usaLentesContato,exposicaoSol,filtroSolar,filtroSolarMarca,filtroSolarFPS,utilizacaoCosmeticos,utilizacaoCosmeticosQUal,qualidadeSono,qualidadeSonoHorasNoite,funcionamentoIntestinal,usaAnticoncepcional,usaAnticoncepcionalQual,gestante,usaDIU,amamentando,temFilhos,temFilhosQuantos,temFilhosIdade")] Habito habito)
        {
            // Only the properties named in Bind are taken from the form, and an invalid model
            // redisplays the form with its dropdowns rebuilt.
            if (ModelState.IsValid)
            {
                _context.Add(habito);
                await _context.SaveChangesAsync();
                return RedirectToAction("Details", "ClientesCompleto", new { id = habito.idCliente });
            }
            viewbags();
            return View(habito);
        }

        // GET: Habitos/Edit?idCliente=5
        public async Task<IActionResult> Edit(int? idCliente)
        {
            // A missing idCliente gives 404 here, whereas Details passes a missing id on to
            // Create.
            if (idCliente == null || _context.tb_habitos == null)
            {
                return NotFound();
            }

            var habito = _context.tb_habitos.Where(x => x.idCliente == idCliente).FirstOrDefault();
            if (habito == null)
            {
                return RedirectToAction("Create", "Habitos", new { idCliente = idCliente });
            }

            viewbags();
            return View(habito);
        }

        // POST: Habitos/Edit/5
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("id,idCliente,tratamentoEstetico,tratamentoEsteticoQual,ingestaoBebAlcool,ingestaoBebAlcoolFrequencia,tabagismo,tabagismoTempo,qtdCigarrosDia,ingestaoAguaCoposDia,alimentacao,atividadeFisica,atividadeFisicaQual,atividadeFisicaFrequencia,usaLentesContato,exposicaoSol,filtroSolar,filtroSolarMarca,filtroSolarFPS,utilizacaoCosmeticos,utilizacaoCosmeticosQUal,qualidadeSono,qualidadeSonoHorasNoite,funcionamentoIntestinal,usaAnticoncepcional,usaAnticoncepcionalQual,gestante,usaDIU,amamentando,temFilhos,temFilhosQuantos,temFilhosIdade")] Habito habito)
        {
            // The route id must equal the posted id field, so route 5 with a form id of 6 returns
            // 404 before anything is saved.
            if (id != habito.id)
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                try
                {
                    // Update marks every property of habito as modified, so the whole row is
                    // overwritten with the bound values.
                    _context.Update(habito);
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    // On a concurrency failure, a row that no longer exists gives 404, and any
                    // other conflict is rethrown.
                    if (!HabitoExists(habito.id))
                    {
                        return NotFound();
                    }
                    else
                    {
                        throw;
                    }
                }
                // Goes to the same client page as Create, built as the literal path
                // /ClientesCompleto/Details/{idCliente}.
                return Redirect("/ClientesCompleto/Details/" + habito.idCliente.ToString());
            }
            viewbags();
            return View(habito);
        }

        private bool HabitoExists(int id)
        {
            // The ?. operator and GetValueOrDefault turn a null set into false instead of
            // throwing.
            return (_context.tb_habitos?.Any(e => e.id == id)).GetValueOrDefault();
        }
    }
}
