/*
 * Builds a company's scheduling reports. The index page gathers appointments from today through
 * the next 30 days, clients with a birthday this month, altered or cancelled appointments, and
 * absences. Four export actions return the same sets as .xlsx workbooks built with NPOI. Users in
 * the Adm or System role see every company; everyone else sees only rows whose idEmpresa equals
 * the EmpresaId of the Users record whose Email matches their login name. Details, create, edit
 * and delete work on the altered-appointment set, and DaEmpresaDoUsuario makes another company's
 * record answer NotFound. Each export writes to a fresh temp folder, reads the file back into
 * memory, deletes the folder and streams the bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using zalvono.Areas.Identity.Data;
using zalvono.Models;
using System.IO;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using NPOI.XWPF.UserModel;
using NPOI.HSSF.UserModel;

namespace zalvono.Controllers
{
    public class View_RelatorioAgendasController : Controller
    {
        /// <summary>
        /// Injected per request; every query in this controller, including the per-call user
        /// lookup, goes through this one context.
        /// </summary>
        private readonly ApplicationDbContext _context;

        public View_RelatorioAgendasController(ApplicationDbContext context)
        {
            _context = context;
        }

        // GET: View_RelatorioAgendas
        public async Task<IActionResult> Index()
        {
            string horaInicial = "";
            string horaFinal = "";
            // The login name is matched against Users.Email to find the caller's EmpresaId.
            // FirstOrDefault yields null when no user has that email.
            var name = User.Identity.Name;
            var usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();

            // The window runs from midnight today to 23:59:59 thirty days later. For example, on
            // the 10th of March it spans from the 10th 00:00:00 to the 9th of April 23:59:59.
            // Parsing the dd/MM/yyyy text back assumes the current culture reads dates day-first.
            string hoje = string.Format("{0:dd/MM/yyyy}", DateTime.Now);

            horaInicial = hoje + " 00:00:00";
            horaFinal = hoje + " 23:59:59";

            DateTime dtInicial = Convert.ToDateTime(horaInicial);
            DateTime dtFinal = Convert.ToDateTime(horaFinal).AddDays(30);
            List<View_Agendamentos> view_rel_agendas = new List<View_Agendamentos>();
            List<View_Cliente> aniversariantes = new List<View_Cliente>();
            List<View_RelatorioAgendas> cancelados = new List<View_RelatorioAgendas>();
            List<View_Falta> faltas = new List<View_Falta>();

            // Adm and System see every company's rows. Other roles get the same four queries with
            // an extra idEmpresa == usuario.EmpresaId condition.
            if (User.IsInRole("Adm") || User.IsInRole("System"))
            {
                // Slots with no client (idcliente null) are left out, and rows come back ordered
                // by dataHora so the view lists them chronologically.
                var agendamentos = await _context.vw_agendamento.AsNoTracking().Where(x => x.dataHora >= dtInicial && x.dataHora <= dtFinal && x.idcliente != null).OrderBy(x => x.dataHora).ToListAsync();
                view_rel_agendas = agendamentos;
                // Only the presence of a birth date is filtered in the database. The current-month
                // test runs in memory below, because it goes through Convert.ToDateTime.
                aniversariantes = _context.vw_clientes.AsNoTracking().Where(x => x.dtNascimento != null).ToList();
                // Altered records have no date window here: every row of the set is loaded,
                // limited only by company in the branch below.
                cancelados = _context.vw_rel_agendasAlteradas.AsNoTracking().ToList();
                faltas = _context.vw_faltas.AsNoTracking().ToList();
            }
            else
            {
                var agendamentos = await _context.vw_agendamento.AsNoTracking().Where(x => x.dataHora >= dtInicial && x.dataHora <= dtFinal && x.idEmpresa == usuario.EmpresaId && x.idcliente != null).OrderBy(x => x.dataHora).ToListAsync();
                view_rel_agendas = agendamentos;
                aniversariantes = _context.vw_clientes.AsNoTracking().Where(x => x.dtNascimento != null && x.idEmpresa == usuario.EmpresaId).ToList();
                cancelados = _context.vw_rel_agendasAlteradas.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).ToList();
                faltas = _context.vw_faltas.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).ToList();
            }


            // The view reads the four lists from ViewData keys Content1 to Content4 rather than
            // from a model, so the key names must match the view.
            ViewData["Content1"] = view_rel_agendas;


            // Only the month is compared; day and year are ignored. A client born on 15 May of any
            // year is listed for the whole of May.
            int mesAtual = DateTime.Now.Month;
            //Aniversariantes
            List<View_Cliente> aniversario = new List<View_Cliente>();

            foreach (var item in aniversariantes)
            {
                if (Convert.ToDateTime(item.dtNascimento).Month == mesAtual)
                {
                    aniversario.Add(item);
                }
            }

            ViewData["Content2"] = aniversario;

            List<View_RelatorioAgendas> cancelado = new List<View_RelatorioAgendas>();

            // The altered records are copied one by one, unchanged and in query order, into the
            // list handed to the view.
            foreach (var item in cancelados)
            {
                cancelado.Add(item);
            }

            ViewData["Content3"] = cancelado;

            //Faltas
            List<View_Falta> falta = new List<View_Falta>();

            foreach (var item in faltas)
            {
                falta.Add(item);
            }

            ViewData["Content4"] = falta;

            return View();
        }

        // GET: View_RelatorioAgendas/Details/5
        public async Task<IActionResult> Details(int? id)
        {
            // Both a missing id and an absent entity set end in NotFound before any query runs.
            if (id == null || _context.vw_rel_agendasAlteradas == null)
            {
                return NotFound();
            }

            var view_RelatorioAgendas = await _context.vw_rel_agendasAlteradas
                .FirstOrDefaultAsync(m => m.id == id);
            // A record from another company gets the same NotFound as a missing one, so non-admin
            // users cannot tell the two apart.
            if (view_RelatorioAgendas == null || !DaEmpresaDoUsuario(view_RelatorioAgendas.idEmpresa))
            {
                return NotFound();
            }

            return View(view_RelatorioAgendas);
        }

        // GET: View_RelatorioAgendas/Create
        public IActionResult Create()
        {
            return View();
        }

        // POST: View_RelatorioAgendas/Create
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("id,idEmpresa,tipo,motivo,dataCancelada,Cliente,Profissional,Servico")] View_RelatorioAgendas view_RelatorioAgendas)
        {
            var name = User.Identity.Name;
            // Looked up before validation so the company can be stamped on the new record for
            // non-admin users.
            var usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();
            if (ModelState.IsValid)
            {
                // For non-admin users the posted idEmpresa is always replaced with their own
                // EmpresaId, so they can only create records for their company. Admins keep
                // whatever idEmpresa was bound.
                if (!User.IsInRole("Adm") && !User.IsInRole("System"))
                {
                    view_RelatorioAgendas.idEmpresa = usuario.EmpresaId;
                }
                // Add marks the bound instance for insertion. SaveChangesAsync writes it, and the
                // user is then sent back to the report index.
                _context.Add(view_RelatorioAgendas);
                await _context.SaveChangesAsync();
                return RedirectToAction(nameof(Index));
            }
            return View(view_RelatorioAgendas);
        }

        // GET: View_RelatorioAgendas/Edit/5
        public async Task<IActionResult> Edit(int? id)
        {
            if (id == null || _context.vw_rel_agendasAlteradas == null)
            {
                return NotFound();
            }

            // FindAsync looks up by primary key and can return an instance the context is already
            // tracking without a new query.
            var view_RelatorioAgendas = await _context.vw_rel_agendasAlteradas.FindAsync(id);
            if (view_RelatorioAgendas == null || !DaEmpresaDoUsuario(view_RelatorioAgendas.idEmpresa))
            {
                return NotFound();
            }
            return View(view_RelatorioAgendas);
        }

        // POST: View_RelatorioAgendas/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("id,idEmpresa,tipo,motivo,dataCancelada,Cliente,Profissional,Servico")] View_RelatorioAgendas view_RelatorioAgendas)
        {
            // The id in the route must equal the id in the posted form; otherwise nothing is
            // loaded or saved.
            if (id != view_RelatorioAgendas.id)
            {
                return NotFound();
            }

            // Loaded without tracking so that Update below can attach the posted instance with the
            // same key. A tracked copy of that key would make the attach fail.
            var existente = await _context.vw_rel_agendasAlteradas.AsNoTracking().FirstOrDefaultAsync(m => m.id == id);
            if (existente == null || !DaEmpresaDoUsuario(existente.idEmpresa))
            {
                return NotFound();
            }
            // Non-admin users cannot move a record to another company: the stored idEmpresa
            // overrides whatever was posted.
            if (!User.IsInRole("Adm") && !User.IsInRole("System"))
            {
                view_RelatorioAgendas.idEmpresa = existente.idEmpresa;
            }

            if (ModelState.IsValid)
            {
                try
                {
                    // Update attaches the posted instance and marks it modified, so its bound
                    // values are written over the stored row on save.
                    _context.Update(view_RelatorioAgendas);
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    // On a concurrency failure, a row that no longer exists answers NotFound. Any
                    // other cause is rethrown to the caller.
                    if (!View_RelatorioAgendasExists(view_RelatorioAgendas.id))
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
            return View(view_RelatorioAgendas);
        }

        // GET: View_RelatorioAgendas/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            if (id == null || _context.vw_rel_agendasAlteradas == null)
            {
                return NotFound();
            }

            var view_RelatorioAgendas = await _context.vw_rel_agendasAlteradas
                .FirstOrDefaultAsync(m => m.id == id);
            if (view_RelatorioAgendas == null || !DaEmpresaDoUsuario(view_RelatorioAgendas.idEmpresa))
            {
                return NotFound();
            }

            return View(view_RelatorioAgendas);
        }

        // POST: View_RelatorioAgendas/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            // An absent entity set is reported as a problem response instead of NotFound.
            if (_context.vw_rel_agendasAlteradas == null)
            {
                return Problem("Entity set 'ApplicationDbContext.vw_rel_agendasAlteradas'  is null.");
            }
            var view_RelatorioAgendas = await _context.vw_rel_agendasAlteradas.FindAsync(id);
            // A missing record or one from another company is skipped silently: nothing is
            // removed, yet the action still saves and redirects.
            if (view_RelatorioAgendas != null && DaEmpresaDoUsuario(view_RelatorioAgendas.idEmpresa))
            {
                _context.vw_rel_agendasAlteradas.Remove(view_RelatorioAgendas);
            }
            
            // With nothing marked for removal, SaveChangesAsync writes no rows, and the user lands
            // on the index either way.
            await _context.SaveChangesAsync();
            return RedirectToAction(nameof(Index));
        }

        /// <summary>
        /// Answers whether the current user may see a record of the given company. Details, Edit
        /// and DeleteConfirmed all depend on it.
        /// </summary>
        private bool DaEmpresaDoUsuario(int idEmpresa)
        {
            // Admin roles return true before any database lookup, so they pass for every company.
            if (User.IsInRole("Adm") || User.IsInRole("System"))
            {
                return true;
            }
            var name = User.Identity.Name;
            var usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();
            // When no user matches the login, usuario?.EmpresaId is null and the comparison with
            // an int is false, so the record is refused.
            return idEmpresa == usuario?.EmpresaId;
        }

        public async Task<IActionResult> AgendamentosExcel()
        {
            string horaInicial = "";
            string horaFinal = "";
            var name = User.Identity.Name;
            var usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();

            string hoje = string.Format("{0:dd/MM/yyyy}", DateTime.Now);

            horaInicial = hoje + " 00:00:00";
            horaFinal = hoje + " 23:59:59";

            // Same 30-day window as Index, so the export matches the first list on the page.
            DateTime dtInicial = Convert.ToDateTime(horaInicial);
            DateTime dtFinal = Convert.ToDateTime(horaFinal).AddDays(30);

            // Each request gets its own randomly named folder under the system temp path's
            // relatorios subfolder. Concurrent exports never share a file, and the whole folder
            // can be deleted afterwards.
            string sTempFolder = Path.Combine(Path.GetTempPath(), "relatorios", Path.GetRandomFileName());
            if (!Directory.Exists(sTempFolder))
            {
                Directory.CreateDirectory(sTempFolder);
            }
            // Date and time parts are not zero-padded, so month 3 appears as 3, not 03. Two
            // exports in the same second get the same name but live in different folders.
            string sFileName = "Agendamentos_" + DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "-" + DateTime.Now.Minute.ToString() + "-" + DateTime.Now.Second.ToString() + ".xlsx";
            var memory = new MemoryStream();
            using (var fs = new FileStream(Path.Combine(sTempFolder, sFileName), FileMode.Create, FileAccess.Write))
            {
                IWorkbook workbook = new XSSFWorkbook();
                // The sheet is named after the controller value from the route data.
                ISheet excelSheet = workbook.CreateSheet(this.RouteData.Values["controller"].ToString());

                List<string> columnNames = new List<string>();
                // Admins get an extra leading Empresa column. The data loop below writes one extra
                // cell under the same role test, so headers and cells stay aligned.
                if (User.IsInRole("Adm") || User.IsInRole("System"))
                {
                    columnNames.Add("Empresa");
                }
                columnNames.Add("Profissional");
                columnNames.Add("Confirmou Presença?");
                columnNames.Add("Cliente");
                columnNames.Add("Telefone");
                columnNames.Add("Serviço");

                List<View_Agendamentos> results = new List<View_Agendamentos>();
                if (User.IsInRole("Adm") || User.IsInRole("System"))
                {
                    results = await _context.vw_agendamento.AsNoTracking().Where(x => x.dataHora >= dtInicial && x.dataHora <= dtFinal && x.idcliente != null).OrderBy(x => x.dataHora).ToListAsync();
                }
                else
                {
                    results = await _context.vw_agendamento.AsNoTracking().Where(x => x.dataHora >= dtInicial && x.dataHora <= dtFinal && x.idEmpresa == usuario.EmpresaId && x.idcliente != null).OrderBy(x => x.dataHora).ToListAsync();
                }
                
                // Collapses consecutive slots of the same client with the same professional on the
                // same calendar day into the first one. Client 7 with professional 3 at 09:00 and
                // 09:30 gives one row. If another client's 09:15 slot sits between them, both
                // 09:00 and 09:30 are kept, because only the last kept row is compared.
                List<View_Agendamentos> vw_Agendamento = new List<View_Agendamentos>();
                foreach (var item in results)
                {
                    var dataHora = string.Format("{0:dd/MM/yyyy}", item.dataHora);

                    if (vw_Agendamento.Count == 0)
                    {
                        vw_Agendamento.Add(item);
                    }
                    else
                    {
                        var ultimaData = string.Format("{0:dd/MM/yyyy}", vw_Agendamento[vw_Agendamento.Count - 1].dataHora);
                        var itemData = string.Format("{0:dd/MM/yyyy}", item.dataHora);

                        // Day comparison uses the dd/MM/yyyy text, so times on the same date count
                        // as equal regardless of hour.
                        if (vw_Agendamento[vw_Agendamento.Count-1].idcliente == item.idcliente && vw_Agendamento[vw_Agendamento.Count-1].idProfissional == item.idProfissional && ultimaData == itemData)
                        {
                            //Nada
                        }
                        else
                        {
                            vw_Agendamento.Add(item);
                        }
                    }
                }

                //Criando os cabeçalhos
                var colums = 0;
                // Row 0 holds the headers; data rows start at 1.
                var headerRow = excelSheet.CreateRow(0);

                foreach (var i in columnNames)
                {
                    headerRow.CreateCell(colums).SetCellValue(i.ToString());
                    colums++;
                }

                int linhas = 1;

                foreach (var c in vw_Agendamento)
                {
                    headerRow = excelSheet.CreateRow(linhas);

                    // The body increments j once per cell, so it runs only once per record. A
                    // non-admin row writes 5 cells, leaving j at 5. The loop's own j++ makes it 6,
                    // which is not below 5, so the loop exits. An admin row writes 6 cells against
                    // 6 columns the same way.
                    for (int j = 0; j < columnNames.Count; j++)
                    {
                        if (User.IsInRole("Adm") || User.IsInRole("System"))
                        {
                            // For appointments, the company name comes from the nome field.
                            headerRow.CreateCell(j++).SetCellValue(c.nome);
                        }
                        
                        headerRow.CreateCell(j++).SetCellValue(c.NomeProfissional);
                        headerRow.CreateCell(j++).SetCellValue(c.S_confirmacao);
                        headerRow.CreateCell(j++).SetCellValue(c.NomeCliente);
                        headerRow.CreateCell(j++).SetCellValue(c.Telefone);
                        headerRow.CreateCell(j++).SetCellValue(c.descricao);
                    }

                    linhas++;
                }

                // The workbook is written while the file stream is open. The using block closes it
                // before the file is reopened for reading below.
                workbook.Write(fs);
            }

            // The finished file is copied into memory so the temp folder can be deleted before the
            // response is sent.
            using (var stream = new FileStream(Path.Combine(sTempFolder, sFileName), FileMode.Open))
            {
                await stream.CopyToAsync(memory);
            }
            // Deletes the folder recursively, removing the written file with it.
            Directory.Delete(sTempFolder, true);
            // Rewinds the memory stream; without this the File result would start reading at the
            // end and send nothing.
            memory.Position = 0;

            return File(memory, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", sFileName);
        }

        public async Task<IActionResult> AniversariantesExcel()
        {
            var name = User.Identity.Name;
            // Used only for the company filter of non-admin users.
            var usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();

            string sTempFolder = Path.Combine(Path.GetTempPath(), "relatorios", Path.GetRandomFileName());
            if (!Directory.Exists(sTempFolder))
            {
                Directory.CreateDirectory(sTempFolder);
            }
            string sFileName = "Aniversariantes_" + DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "-" + DateTime.Now.Minute.ToString() + "-" + DateTime.Now.Second.ToString() + ".xlsx";
            var memory = new MemoryStream();
            using (var fs = new FileStream(Path.Combine(sTempFolder, sFileName), FileMode.Create, FileAccess.Write))
            {
                IWorkbook workbook = new XSSFWorkbook();
                ISheet excelSheet = workbook.CreateSheet(this.RouteData.Values["controller"].ToString());

                //Capturando Aniversariantes
                int mesAtual = DateTime.Now.Month;
                List<View_Cliente> results = new List<View_Cliente>();
                if (User.IsInRole("Adm") || User.IsInRole("System"))
                {
                    // The month is not part of the query, so all clients with a birth date are
                    // loaded and filtered in memory below.
                    results = _context.vw_clientes.AsNoTracking().Where(x => x.dtNascimento != null).ToList();
                }
                else
                {
                    results = _context.vw_clientes.AsNoTracking().Where(x => x.dtNascimento != null && x.idEmpresa == usuario.EmpresaId).ToList();
                }
                
                List<View_Cliente> aniversariantes = new List<View_Cliente>();

                foreach(var item in results)
                {
                    if (Convert.ToDateTime(item.dtNascimento).Month == mesAtual)
                    {
                        aniversariantes.Add(item);
                    }
                }

                List<string> columnNames = new List<string>();
                if (User.IsInRole("Adm") || User.IsInRole("System"))
                {
                    columnNames.Add("Empresa");
                }
                columnNames.Add("Nome");
                columnNames.Add("E-mail");
                columnNames.Add("Telefone");
                columnNames.Add("Data Nascimento");

                //Criando os cabeçalhos
                var colums = 0;
                var headerRow = excelSheet.CreateRow(0);

                foreach (var i in columnNames)
                {
                    headerRow.CreateCell(colums).SetCellValue(i.ToString());
                    colums++;
                }

                int linhas = 1;

                foreach (var c in aniversariantes)
                {
                    headerRow = excelSheet.CreateRow(linhas);

                    // Non-admin rows write 4 cells against 4 columns, and admin rows 5 against 5,
                    // so the body runs once per client.
                    for (int j = 0; j < columnNames.Count; j++)
                    {
                        if (User.IsInRole("Adm") || User.IsInRole("System"))
                        {
                            headerRow.CreateCell(j++).SetCellValue(c.nomeEmpresa);
                        }

                        headerRow.CreateCell(j++).SetCellValue(c.nomeCompleto);
                        headerRow.CreateCell(j++).SetCellValue(c.email);
                        headerRow.CreateCell(j++).SetCellValue(c.telefone);
                        // The birth date is written as text via Convert.ToString, so its format
                        // follows the server's current culture rather than an Excel date format.
                        headerRow.CreateCell(j++).SetCellValue(Convert.ToString(c.dtNascimento));
                    }

                    linhas++;
                }

                workbook.Write(fs);
            }

            using (var stream = new FileStream(Path.Combine(sTempFolder, sFileName), FileMode.Open))
            {
                await stream.CopyToAsync(memory);
            }
            Directory.Delete(sTempFolder, true);
            memory.Position = 0;

            return File(memory, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", sFileName);
        }

        public async Task<IActionResult> CancelamentosExcel()
        {
            var name = User.Identity.Name;
            var usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();

            string sTempFolder = Path.Combine(Path.GetTempPath(), "relatorios", Path.GetRandomFileName());
            if (!Directory.Exists(sTempFolder))
            {
                Directory.CreateDirectory(sTempFolder);
            }
            string sFileName = "Cancelados_" + DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "-" + DateTime.Now.Minute.ToString() + "-" + DateTime.Now.Second.ToString() + ".xlsx";
            var memory = new MemoryStream();
            using (var fs = new FileStream(Path.Combine(sTempFolder, sFileName), FileMode.Create, FileAccess.Write))
            {
                IWorkbook workbook = new XSSFWorkbook();
                ISheet excelSheet = workbook.CreateSheet(this.RouteData.Values["controller"].ToString());

                List<string> columnNames = new List<string>();
                if (User.IsInRole("Adm") || User.IsInRole("System"))
                {
                    columnNames.Add("Empresa");
                }
                columnNames.Add("Ação");
                columnNames.Add("Motivo");
                columnNames.Add("Data");
                columnNames.Add("Cliente");
                columnNames.Add("Profissional");
                columnNames.Add("Serviço");

                List<View_RelatorioAgendas> results = new List<View_RelatorioAgendas>();
                // As in Index, altered records have no date window; only the company filter
                // applies.
                if (User.IsInRole("Adm") || User.IsInRole("System"))
                {
                    results = _context.vw_rel_agendasAlteradas.AsNoTracking().ToList();
                }
                else
                {
                    results = _context.vw_rel_agendasAlteradas.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).ToList();
                }

                List<View_RelatorioAgendas> cancelados = new List<View_RelatorioAgendas>();

                // Records are copied unchanged and in query order before the rows are written.
                foreach(var item in results)
                {
                    cancelados.Add(item);
                }

                //Criando os cabeçalhos
                var colums = 0;
                var headerRow = excelSheet.CreateRow(0);

                foreach (var i in columnNames)
                {
                    headerRow.CreateCell(colums).SetCellValue(i.ToString());
                    colums++;
                }

                int linhas = 1;

                foreach (var c in cancelados)
                {
                    headerRow = excelSheet.CreateRow(linhas);

                    // Non-admin rows write 6 cells against 6 columns, and admin rows 7 against 7,
                    // so each record produces exactly one row.
                    for (int j = 0; j < columnNames.Count; j++)
                    {
                        if (User.IsInRole("Adm") || User.IsInRole("System"))
                        {
                            headerRow.CreateCell(j++).SetCellValue(c.Empresa);
                        }

                        headerRow.CreateCell(j++).SetCellValue(c.tipo);
                        headerRow.CreateCell(j++).SetCellValue(c.motivo);
                        // dataCancelada is converted to text with the current culture, like the
                        // other date columns.
                        headerRow.CreateCell(j++).SetCellValue(Convert.ToString(c.dataCancelada));
                        headerRow.CreateCell(j++).SetCellValue(c.Cliente);
                        headerRow.CreateCell(j++).SetCellValue(c.Profissional);
                        headerRow.CreateCell(j++).SetCellValue(c.Servico);
                    }

                    linhas++;
                }

                workbook.Write(fs);
            }

            using (var stream = new FileStream(Path.Combine(sTempFolder, sFileName), FileMode.Open))
            {
                await stream.CopyToAsync(memory);
            }
            Directory.Delete(sTempFolder, true);
            memory.Position = 0;

            return File(memory, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", sFileName);
        }

        public async Task<IActionResult> FaltasExcel()
        {
            var name = User.Identity.Name;
            var usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();

            string sTempFolder = Path.Combine(Path.GetTempPath(), "relatorios", Path.GetRandomFileName());
            if (!Directory.Exists(sTempFolder))
            {
                Directory.CreateDirectory(sTempFolder);
            }
            string sFileName = "Faltas_" + DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "-" + DateTime.Now.Minute.ToString() + "-" + DateTime.Now.Second.ToString() + ".xlsx";
            var memory = new MemoryStream();
            using (var fs = new FileStream(Path.Combine(sTempFolder, sFileName), FileMode.Create, FileAccess.Write))
            {
                IWorkbook workbook = new XSSFWorkbook();
                ISheet excelSheet = workbook.CreateSheet(this.RouteData.Values["controller"].ToString());

                List<string> columnNames = new List<string>();
                if (User.IsInRole("Adm") || User.IsInRole("System"))
                {
                    columnNames.Add("Empresa");
                }
                columnNames.Add("Data");
                columnNames.Add("Cliente");
                columnNames.Add("Telefone");
                columnNames.Add("Serviço");

                List<View_Falta> results = new List<View_Falta>();
                if (User.IsInRole("Adm") || User.IsInRole("System"))
                {
                    // Absences are loaded without a date window; non-admin users get only their
                    // company's rows.
                    results = _context.vw_faltas.AsNoTracking().ToList();
                }
                else
                {
                    results = _context.vw_faltas.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).ToList();
                }

                List<View_Falta> faltas = new List<View_Falta>();

                foreach (var item in results)
                {
                    faltas.Add(item);
                }

                //Criando os cabeçalhos
                var colums = 0;
                var headerRow = excelSheet.CreateRow(0);

                foreach (var i in columnNames)
                {
                    headerRow.CreateCell(colums).SetCellValue(i.ToString());
                    colums++;
                }

                int linhas = 1;

                foreach (var c in faltas)
                {
                    headerRow = excelSheet.CreateRow(linhas);

                    // Non-admin rows write 4 cells against 4 columns, and admin rows 5 against 5,
                    // so the body runs once per absence.
                    for (int j = 0; j < columnNames.Count; j++)
                    {
                        if (User.IsInRole("Adm") || User.IsInRole("System"))
                        {
                            headerRow.CreateCell(j++).SetCellValue(c.Empresa);
                        }

                        // The absence time is written as culture-formatted text, not as a numeric
                        // Excel date.
                        headerRow.CreateCell(j++).SetCellValue(Convert.ToString(c.dataHora));
                        headerRow.CreateCell(j++).SetCellValue(c.NomeCliente);
                        headerRow.CreateCell(j++).SetCellValue(c.Telefone);
                        headerRow.CreateCell(j++).SetCellValue(c.descricao);
                    }

                    linhas++;
                }

                workbook.Write(fs);
            }

            using (var stream = new FileStream(Path.Combine(sTempFolder, sFileName), FileMode.Open))
            {
                await stream.CopyToAsync(memory);
            }
            Directory.Delete(sTempFolder, true);
            memory.Position = 0;

            return File(memory, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", sFileName);
        }

        /// <summary>
        /// Used after a concurrency failure in Edit to tell a deleted row from another conflict.
        /// </summary>
        private bool View_RelatorioAgendasExists(int id)
        {
          // The null-conditional call yields null when the entity set is absent, and
          // GetValueOrDefault turns that into false. An existing set answers whether any row has
          // this id.
          return (_context.vw_rel_agendasAlteradas?.Any(e => e.id == id)).GetValueOrDefault();
        }
    }
}
