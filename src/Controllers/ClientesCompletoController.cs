/*
 * Manages a company's customer records through MVC actions for listing, details, create, edit and
 * delete. A customer record is a client row plus its phone, and creating one also adds a sales
 * opportunity. Each action finds the signed-in user by matching User.Identity.Name to a user's
 * Email. Users in the Adm_local or User roles are limited to clients whose idEmpresa equals their
 * EmpresaId, checked through ClientePertenceAoUsuario, while other roles reach every company. The
 * Edit and Delete GET actions build their model from query-string values, and viewbagGeral fills
 * the ViewBag dropdowns the forms read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using zalvono.Areas.Identity.Data;
using zalvono.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc.Rendering;
using static zalvono.Models.DataInfo;
using System.Globalization;
using System.Threading;

namespace zalvono.Controllers
{
    public class ClientesCompletoController : Controller
    {
        /// <summary>
        /// The context injected per request carries every read and write. Entities read with
        /// AsNoTracking are not tracked, so later saves never pick them up.
        /// </summary>
        private readonly ApplicationDbContext _context;

        public ClientesCompletoController(ApplicationDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Fills ViewBag.ListaTipo, ListaTrafego and ListaServico. Each list starts with a
        /// "Selecione" item whose Value is empty, so an untouched dropdown posts an empty value.
        /// Traffic and service options come only from the current user's company. Call this before
        /// returning any view that renders these dropdowns, including when a form is shown again
        /// after validation fails.
        /// </summary>
        public void viewbagGeral()
        {
            string email = User.Identity.Name;

            // Login
            var usuario = _context.Users.Where(x => x.Email == email).AsNoTracking().FirstOrDefault();

            //Dropdown list sendo passada com viewbag, para evitar problemas com formatos antigos de tel

            List<tipoTel> tels = TipoTelefone.GetTipos();
            List<SelectListItem> ListaTipo = new List<SelectListItem>();
            ListaTipo.Add(new SelectListItem() { Value = "", Text = "Selecione" });

            foreach (var tipos in tels)
            {
                // Value is the phone-type code and Text is its name, so the form posts a code such
                // as "2" for FIXO, which Create turns into an int with Convert.ToInt32.
                ListaTipo.Add(new SelectListItem() { Value = tipos.Cod, Text = tipos.Nome });
            }

            ViewBag.ListaTipo = ListaTipo;

            // Dropdown list de trafegos

            var query = _context.Trafegos.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).ToList();

            List<SelectListItem> ListaTrafego = new List<SelectListItem>();
            ListaTrafego.Add(new SelectListItem() { Text = "Selecione", Value = "" });

            foreach (Trafego Li in query)
            {
                // SelectListItem values are strings, so the numeric id is converted here and model
                // binding turns it back into idTrafego on post.
                ListaTrafego.Add(new SelectListItem { Text = Li.nome, Value = Convert.ToString(Li.id) });
            }

            ViewBag.ListaTrafego = ListaTrafego;

            // Dropdown list de servicos

            var query2 = _context.Servicos.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).ToList();

            List<SelectListItem> ListaServico = new List<SelectListItem>();
            ListaServico.Add(new SelectListItem() { Text = "Selecione", Value = "" });

            foreach (Servico Li in query2)
            {
                ListaServico.Add(new SelectListItem { Text = Li.descricao, Value = Convert.ToString(Li.idServico) });
            }

            ViewBag.ListaServico = ListaServico;
        }

        // Listar clientes completos (Camada2)
        public async Task<IActionResult> Index()
        {
            // Takes TextInfo from the current thread's culture to title-case names for display.
            // Create stores names in lower case, so "maria silva" is shown as "Maria Silva".
            TextInfo textInfo = Thread.CurrentThread.CurrentCulture.TextInfo;

            List<ClienteCompleto> clientecompletos = new List<ClienteCompleto>();

            // Login

            string email = User.Identity.Name;

            var usuario = _context.Users.AsNoTracking().Where(x => x.Email == email).FirstOrDefault();

            // Loads the company names once as an id-to-name map, so each row's Empresa is a
            // dictionary lookup. Every client's idEmpresa must have an entry, otherwise the
            // indexer below throws KeyNotFoundException.
            var empresas = _context.Empresas.AsNoTracking().ToDictionary(y => y.idEmpresa, y => y.nome);

            // Loads every client first. Only the Adm_local and User roles replace this list with
            // their own company's clients, so all other roles see every company.
            List<Cliente> clientes = _context.Clientes.AsNoTracking().ToList();

            if (User.IsInRole("Adm_local") || User.IsInRole("User"))
            {
                clientes = _context.Clientes.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).ToList();
            }

            int quantidade = clientes.Count();

            for (int i = 0; i < quantidade; i++)
            {
                ClienteCompleto p = new ClienteCompleto();

                p.idCliente = clientes[i].idCliente;
                p.idEmpresa = clientes[i].idEmpresa;
                p.Empresa = empresas[clientes[i].idEmpresa];
                p.nomeCompleto = textInfo.ToTitleCase(clientes[i].nomeCompleto);

                // Runs one query per client and takes the first phone row found, so a client with
                // several phones shows just one. A client with no phone gets a null idTelefone and
                // telefone, and tipo becomes an empty string because Convert.ToString of null
                // returns "".
                Telefone t = _context.Telefones.Where(x => x.idCliente == clientes[i].idCliente).FirstOrDefault();

                p.idTelefone = t?.idTelefone;
                p.telefone = t?.telefone;
                // tipo holds a numeric code, so title-casing leaves a value such as "1" unchanged.
                p.tipo = textInfo.ToTitleCase(Convert.ToString(t?.tipo));

                clientecompletos.Add(p);
            }
            if (clientecompletos != null)
            {
                return View(clientecompletos);
            }
            else
            {
                return View();
            }

        }

        // Detalhes cliente completo
        public async Task<IActionResult> Details(int? id)
        {
            ClienteCompleto clientecompleto = new ClienteCompleto();

            // Checks ownership before reading, so a company-restricted user gets NotFound instead
            // of another company's client. For such a user a null id also fails here, because no
            // client matches.
            if (!ClientePertenceAoUsuario(id))
            {
                return NotFound();
            }

            // Reads from vw_clientes, which returns the client together with its phone id, number
            // and type in one row.
            var q = _context.vw_clientes.AsNoTracking().Where(x => x.idCliente == id).FirstOrDefault();

            if (q == null)
            {
                return NotFound();
            }

            clientecompleto.idCliente = q.idCliente;
            clientecompleto.idTelefone = q.idTelefone;
            clientecompleto.nomeCompleto = q.nomeCompleto;
            // ClienteCompleto holds the birth date as a string. A null date becomes "", and any
            // other date is formatted in the current culture.
            clientecompleto.dtNascimento = Convert.ToString(q.dtNascimento);
            clientecompleto.email = q.email;
            clientecompleto.telefone = q.telefone;
            clientecompleto.tipo = q.tipo;
            clientecompleto.cpf = q.cpf;
            clientecompleto.rg = q.rg;
            clientecompleto.idEmpresa = q.idEmpresa;

            return View(clientecompleto);
        }

        // Criar cliente 
        public IActionResult Create(string entrada)
        {
            viewbagGeral();
            ClienteCompleto clientecompleto = new ClienteCompleto();
            // entrada records where the form was opened from. Convert.ToInt32 turns a missing
            // value into 0 and throws FormatException on non-numeric text. After posting, 1 leads
            // to the new client's Details and any other value leads to the opportunities list.
            clientecompleto.entrada = Convert.ToInt32(entrada);

            return View(clientecompleto);
        }

        // POST Cliente
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("entrada,nomeCompleto, rg, cpf, dtNascimento, email, telefone, tipo, idServico, idTrafego, agendamento")] ClienteCompleto clientecompleto)
        {
            TextInfo textInfo = Thread.CurrentThread.CurrentCulture.TextInfo;

            Cliente cliente = new Cliente();
            Telefone tel = new Telefone();
            Oportunidade oportunidade = new Oportunidade();

            //Login

            string email = User.Identity.Name;
            var usuario = _context.Users.AsNoTracking().Where(x => x.Email == email).FirstOrDefault();

            //As tres variáveis abaixo comparam os nomes, SE o nomes forem iguais a mesma coisa estará em verde, então converte-se os nomes em min para comparação não ser prejudicada
            string ncli = clientecompleto.nomeCompleto?.ToLower();
            // The duplicate check lower-cases both sides and looks only inside the user's company.
            // "Ana Lima" and "ana lima" therefore collide, but the same name under another company
            // does not.
            var clienteEncontrado = _context.Clientes.AsNoTracking().Where(x => x.nomeCompleto.ToLower().Equals(ncli) && x.idEmpresa == usuario.EmpresaId).FirstOrDefault();

            if (clienteEncontrado == null)
            {
                //Verificações

                if (clientecompleto.tipo == null)
                {
                    ViewBag.ErrorMessage = "Caro usuário, para cadastrar um cliente é necessário o telefone e tipo de telefone";
                    return View("NotFound");
                }

                if (clientecompleto.idTrafego == 0)
                {
                    ViewBag.ErrorMessage = "Caro usuário, para cadastrar um cliente é necessário selecionar o origem de entrada";
                    return View("NotFound");
                }

                if (ModelState.IsValid)
                {
                    // The name is stored in lower case, which keeps the duplicate check above and
                    // the title-casing in Index consistent.
                    if (User.IsInRole("Adm_local") || User.IsInRole("User") || User.IsInRole("Adm") || User.IsInRole("System"))
                    {
                        cliente.idEmpresa = usuario.EmpresaId;
                        cliente.nomeCompleto = textInfo.ToLower(clientecompleto.nomeCompleto);
                        cliente.email = clientecompleto.email;
                        cliente.rg = clientecompleto.rg;
                        cliente.cpf = clientecompleto.cpf;
                        if (clientecompleto.dtNascimento == null)
                        {
                            cliente.dtNascimento = null;
                        }
                        else
                        {
                            // DateOnly.Parse uses the current culture, so text that is not a date
                            // in that culture throws FormatException.
                            cliente.dtNascimento = DateOnly.Parse(clientecompleto.dtNascimento);
                        }

                        tel.telefone = clientecompleto.telefone;
                        tel.tipo = Convert.ToInt32(clientecompleto.tipo);

                        oportunidade.idEmpresa = cliente.idEmpresa;
                        // Convert.ToInt32 turns a null service or agendamento into 0 instead of
                        // failing.
                        oportunidade.idServico = Convert.ToInt32(clientecompleto.idServico);
                        oportunidade.idTrafego = clientecompleto.idTrafego;
                        oportunidade.agendamento = Convert.ToInt32(clientecompleto.agendamento);
                        oportunidade.dataContato = DateTime.Now;

                        _context.Clientes.Add(cliente);
                        // The client is saved first so its idCliente is filled in before the phone
                        // and opportunity use it as their foreign key. The three saves are
                        // separate, so if a later one fails, the rows saved earlier stay stored.
                        await _context.SaveChangesAsync();

                        tel.idCliente = cliente.idCliente;
                        oportunidade.idCliente = cliente.idCliente;

                        _context.Telefones.Add(tel);
                        await _context.SaveChangesAsync();

                        _context.Oportunidades.Add(oportunidade);
                        await _context.SaveChangesAsync();

                    }
                    else
                    {
                        var query = _context.Clientes.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).OrderBy(x => x.idCliente).LastOrDefault();

                        int id = query.idCliente;
                        string nomecompleto = query.nomeCompleto;
                    }
                }
                else
                {
                    viewbagGeral();
                    return View(clientecompleto);
                }

                // With entrada 1, the redirect goes to the new client's Details page using the id
                // filled in by the save. Any other value, including 0 from a missing entrada, goes
                // to the opportunities index.
                switch (clientecompleto.entrada)
                {
                    case 1:
                        return RedirectToAction("Details", "ClientesCompleto", new { id = cliente.idCliente });
                    default:
                        return Redirect("/View_Oportunidades/Index");
                }
            }
            else
            {
                ViewBag.ErrorMessage = "Cliente já cadastrado";
                return View("NotFound");
            }
        }

        // Editar cliente completo
        public async Task<IActionResult> Edit(int? entrada, int? id, int? idtelefone, int? idEmpresa, string nomeCompleto,
            string rg, string cpf, string dtNascimento, string email, string telefone, string tipo)
        {
            // Builds the phone-type list with the current tipo first and selected. "FIXO" maps to
            // "2", and anything else, including null, maps to "1". The loop then adds the types
            // whose Nome differs from tipo. For example, tipo "MOVEL" gives MOVEL/1 and then
            // FIXO/2. A null tipo gives an item with null text and value "1", followed by both
            // types.
            List<tipoTel> tels = TipoTelefone.GetTipos();
            List<SelectListItem> ListaTipo = new List<SelectListItem>();

            if (tipo == "FIXO")
            {
                ListaTipo.Add(new SelectListItem { Text = tipo, Value = "2", Disabled = false, Selected = true });
            }
            else
            {
                ListaTipo.Add(new SelectListItem { Text = tipo, Value = "1", Disabled = false, Selected = true });
            }


            foreach (var tipos in tels)
            {
                if (!tipos.Nome.Equals(tipo))
                {
                    ListaTipo.Add(new SelectListItem() { Value = tipos.Cod, Text = tipos.Nome });
                }
            }

            ViewBag.ListaTipo = ListaTipo;


            // Every field comes from the query string; nothing is read from the database here.
            ClienteCompleto c = new ClienteCompleto();

            c.idCliente = id;
            c.idTelefone = idtelefone;
            c.idEmpresa = idEmpresa;
            c.nomeCompleto = nomeCompleto;
            c.rg = rg;
            c.cpf = cpf;
            c.dtNascimento = dtNascimento;
            c.email = email;
            c.telefone = telefone;
            c.tipo = tipo;
            c.entrada = entrada;

            return View(c);
        }

        // POST edit cliente
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("entrada,idCliente,idTelefone, idEmpresa, nomeCompleto, rg, cpf, dtNascimento, email, telefone, tipo")] ClienteCompleto clientecompleto)
        {
            Cliente cliente = new Cliente();
            Telefone telefone = new Telefone();

            // The route id must equal the posted idCliente, and the client must belong to the
            // user's company.
            if (id != clientecompleto.idCliente || !ClientePertenceAoUsuario(id))
            {
                return NotFound();
            }

            // The posted phone must belong to this same client, so an edit cannot overwrite a
            // phone row attached to another client.
            if (!_context.Telefones.AsNoTracking().Any(x => x.idTelefone == clientecompleto.idTelefone && x.idCliente == id))
            {
                return NotFound();
            }

            // For company-restricted roles, idEmpresa is taken from the stored client and any
            // posted value is ignored. Other roles keep the posted idEmpresa.
            if (User.IsInRole("Adm_local") || User.IsInRole("User"))
            {
                clientecompleto.idEmpresa = _context.Clientes.AsNoTracking().Where(x => x.idCliente == id).Select(x => x.idEmpresa).FirstOrDefault();
            }

            if (ModelState.IsValid)
            {
                try
                {
                    // Builds new untracked entities with their keys set. Update marks every
                    // property as modified, so every column is overwritten with the posted values,
                    // and blank fields become null.
                    cliente.idCliente = Convert.ToInt32(clientecompleto.idCliente);
                    cliente.idEmpresa = Convert.ToInt32(clientecompleto.idEmpresa);
                    cliente.nomeCompleto = clientecompleto.nomeCompleto;
                    cliente.rg = clientecompleto.rg;
                    cliente.cpf = clientecompleto.cpf;
                    if (string.IsNullOrEmpty(clientecompleto.dtNascimento))
                    {
                        cliente.dtNascimento = null;
                    }
                    else
                    {
                        cliente.dtNascimento = DateOnly.Parse(clientecompleto.dtNascimento);
                    }
                    cliente.email = clientecompleto.email;


                    telefone.idCliente = Convert.ToInt32(clientecompleto.idCliente);
                    telefone.idTelefone = Convert.ToInt32(clientecompleto.idTelefone);
                    telefone.telefone = clientecompleto.telefone;
                    telefone.tipo = Convert.ToInt32(clientecompleto.tipo);

                    _context.Clientes.Update(cliente);
                    await _context.SaveChangesAsync();

                    _context.Telefones.Update(telefone);
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    if (!ClienteExists(cliente.idCliente))
                    {
                        return NotFound();
                    }
                    else
                    {
                        throw;
                    }
                }

                // With entrada 1, the redirect goes back to the clients list; any other value goes
                // to the opportunities list.
                switch (clientecompleto.entrada)
                {
                    case 1:
                        return RedirectToAction("Index", "View_Clientes");
                    default:
                        return RedirectToAction("Index", "View_Oportunidades");
                }
            }
            // When validation fails, the form is shown again. viewbagGeral refills ListaTipo in
            // its default order, with "Selecione" first, instead of the selected-first order built
            // by the GET Edit.
            viewbagGeral();
            return View(clientecompleto);
        }

        // Deletar cliente completo
        public async Task<IActionResult> Delete(int? id, int? idtelefone, int? idEmpresa, string nomeCompleto,
            string rg, string cpf, string dtNascimento, string telefone, string tipo)
        {
            // The confirmation model is built from the query string. Convert.ToInt32 turns missing
            // ids into 0.
            ClienteCompleto queryResult = new ClienteCompleto();

            queryResult.idCliente = Convert.ToInt32(id);
            queryResult.idEmpresa = Convert.ToInt32(idEmpresa);
            queryResult.nomeCompleto = nomeCompleto;
            queryResult.rg = rg;
            queryResult.cpf = cpf;
            queryResult.dtNascimento = dtNascimento;
            queryResult.idTelefone = Convert.ToInt32(idtelefone);
            queryResult.telefone = telefone;
            queryResult.tipo = tipo;

            return View(queryResult);
        }

        // Post Deletar cliente 
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            if (!ClientePertenceAoUsuario(id))
            {
                return NotFound();
            }

            // The phone is removed and saved before the client, so the row that references the
            // client is gone before the client row is deleted. Only the first phone found is
            // removed.
            var cliente = await _context.Clientes.FindAsync(id);
            var telefone = _context.Telefones.Where(x => x.idCliente == id).FirstOrDefault();
            if (telefone != null)
            {
                _context.Telefones.Remove(telefone);
            }


            await _context.SaveChangesAsync();

            // If no client has this id, nothing is removed, and the action still redirects to
            // Index.
            if (cliente != null)
            {
                _context.Clientes.Remove(cliente);
            }


            await _context.SaveChangesAsync();

            return RedirectToAction(nameof(Index));
        }

        // Verificar a existencia do cliente
        private bool ClienteExists(int id)
        {
            // The null-conditional makes a null Clientes set give null, and GetValueOrDefault
            // turns that into false.
            return (_context.Clientes?.Any(e => e.idCliente == id)).GetValueOrDefault();
        }

        // Verificar se o cliente pertence à empresa do usuário logado
        private bool ClientePertenceAoUsuario(int? idCliente)
        {
            // Roles other than Adm_local and User, such as Adm or System, may access any client. A
            // restricted user must exist and share the client's EmpresaId, otherwise the result is
            // false.
            if (!(User.IsInRole("Adm_local") || User.IsInRole("User")))
            {
                return true;
            }

            string email = User.Identity.Name;
            var usuario = _context.Users.AsNoTracking().Where(x => x.Email == email).FirstOrDefault();

            return usuario != null && _context.Clientes.AsNoTracking().Any(x => x.idCliente == idCliente && x.idEmpresa == usuario.EmpresaId);
        }


        /// <summary>
        /// A phone-type option that pairs a display name with the code string used as a dropdown
        /// value.
        /// </summary>
        public class tipoTel
        {
            public string Nome { get; set; }
            public string Cod { get; set; }

            public tipoTel()
            {

            }
            public tipoTel(string nome, string cod)
            {

                Nome = nome;
                Cod = cod;

            }
        }

        public class TipoTelefone
        {
            /// <summary>
            /// Returns a new list on each call, with MOVEL as code "1" and FIXO as code "2". These
            /// codes match the ones hard-coded in the GET Edit and the integers stored in
            /// Telefone.tipo.
            /// </summary>
            public static List<tipoTel> GetTipos()
            {
                List<tipoTel> tel = new List<tipoTel>()
        {
            new tipoTel()
            {
                Nome = "MOVEL",
                Cod = "1"
            },
            new tipoTel()
            {
                Nome = "FIXO",
                Cod = "2"
            }
        };

                return tel;
            }
        }

    }
}
