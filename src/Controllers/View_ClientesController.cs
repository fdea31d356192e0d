/*
 * Serves the MVC pages and a JSON endpoint for the clientes view of the logged-in user's company.
 * Every action resolves the user by matching the identity name to an email, either inline or
 * through UsuarioLogado. It then filters or checks rows by that user's EmpresaId and answers
 * NotFound when a row belongs to another company. Create, Edit and Delete post back with
 * antiforgery tokens, write through the shared context and redirect to Index. Index2 narrows the
 * list to birthdays in the current month, and GetClientes returns only id and name pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using zalvono.Areas.Identity.Data;
using zalvono.Models;
using System.Data;
using MySqlConnector;

namespace zalvono.Controllers
{
    public class View_ClientesController : Controller
    {
        /// <summary>
        /// Shared by every action and helper here. The list reads use AsNoTracking because their
        /// rows are only displayed, while Edit and Delete write through this same context.
        /// </summary>
        private readonly ApplicationDbContext _context;

        public View_ClientesController(ApplicationDbContext context)
        {
            _context = context;
        }

        // GET: Clientes
        public async Task<IActionResult> Index()
        {
            string name = User.Identity.Name;

            //Busca o usuário logado 
            ApplicationUser? usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();

              // The check covers a missing entity set. When the set exists, the view receives only
              // the company's clients, sorted by full name.
              return _context.vw_clientes != null ? 
                          View(await _context.vw_clientes.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).OrderBy(x => x.nomeCompleto).ToListAsync()) :
                          Problem("Entity set 'ApplicationDbContext.vw_clientes'  is null.");
        }

        // Função que retorna clientes com aniversário no mês 
        public async Task<IActionResult> Index2()
        {
            string name = User.Identity.Name;

            //Busca o usuário
            ApplicationUser? usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();

            //Busca o mês atual
            int mesagora = DateTime.Now.Month;
            
            //Busca todos os clientes com dt nascimento não nulo e os coloca em uma lista 
            List<View_Cliente> clientes_bd = _context.vw_clientes.AsNoTracking().Where(x => x.dtNascimento != null && x.idEmpresa == usuario.EmpresaId).ToList();
            List<View_Cliente> clientes = new List<View_Cliente>();

            //Analisa a aniversario de cada cliente e jogar apenas quem faz aniversario no mes atual 
            foreach (var cliente in clientes_bd)
            {
                // Only the month is compared, so a birth date in March matches in every March,
                // whatever its year or day. The null birth dates were already excluded by the
                // query.
                if(Convert.ToDateTime(cliente.dtNascimento).Month == mesagora)
                {
                    clientes.Add(cliente);
                }
            }
            return View(clientes);
        }

        // GET: Clientes/Details/5
        public async Task<IActionResult> Details(int? id)
        {
            if (id == null || _context.vw_clientes == null)
            {
                return NotFound();
            }

            // The company comes from the current user, not from the request. An id belonging to
            // another company therefore yields NotFound, exactly like an id that does not exist.
            ApplicationUser? usuario = UsuarioLogado();

            var viewCliente = await _context.vw_clientes
                .FirstOrDefaultAsync(m => m.idCliente == id && m.idEmpresa == usuario.EmpresaId);
            if (viewCliente == null)
            {
                return NotFound();
            }

            return View(viewCliente);
        }

        // GET: Clientes/Create
        public IActionResult Create()
        {
            return View();
        }

        // POST: Clientes/Create
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("idCliente,idEmpresa,idTelefone,nomeEmpresa,nomeCompleto,email,telefone,idTipo" +
            " ,tipo")] View_Cliente view_Cliente)
        {
            ApplicationUser? usuario = UsuarioLogado();

            // The posted idEmpresa comes from the form. A value that differs from the user's
            // company stops the insert before model validation runs.
            if (view_Cliente.idEmpresa != usuario.EmpresaId)
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                _context.Add(view_Cliente);
                await _context.SaveChangesAsync();
                return RedirectToAction(nameof(Index));
            }
            return View(view_Cliente);
        }

        // GET: Clientes/Edit/5
        public async Task<IActionResult> Edit(int? id)
        {
            if (id == null || _context.vw_clientes == null)
            {
                return NotFound();
            }

            ApplicationUser? usuario = UsuarioLogado();

            // FindAsync looks up by key only, which is why the company check follows on the next
            // line.
            var view_Cliente = await _context.vw_clientes.FindAsync(id);
            if (view_Cliente == null || view_Cliente.idEmpresa != usuario.EmpresaId)
            {
                return NotFound();
            }
            return View(view_Cliente);
        }

        // POST: Clientes/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("idCliente,idEmpresa,idTelefone,nomeEmpresa,nomeCompleto,email,telefone,idTipo," +
            " tipo")] View_Cliente view_Cliente)
        {
            // The id from the route must equal the id in the posted body; otherwise the request is
            // rejected.
            if (id != view_Cliente.idCliente)
            {
                return NotFound();
            }

            ApplicationUser? usuario = UsuarioLogado();

            // Besides the posted company matching the user's, the client must already exist under
            // that company in the database. This way a posted id from another company cannot be
            // updated.
            if (view_Cliente.idEmpresa != usuario.EmpresaId ||
                _context.vw_clientes == null ||
                !_context.vw_clientes.AsNoTracking().Any(e => e.idCliente == id && e.idEmpresa == usuario.EmpresaId))
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                try
                {
                    _context.Update(view_Cliente);
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    // On a concurrency conflict, a client that no longer exists gives NotFound,
                    // and any other conflict is rethrown. This existence check looks at the id
                    // only, not the company.
                    if (!View_ClienteExists(view_Cliente.idCliente))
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
            return View(view_Cliente);
        }

        // GET: Clientes/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            if (id == null || _context.vw_clientes == null)
            {
                return NotFound();
            }

            ApplicationUser? usuario = UsuarioLogado();

            var view_Cliente = await _context.vw_clientes
                .FirstOrDefaultAsync(m => m.idCliente == id && m.idEmpresa == usuario.EmpresaId);
            if (view_Cliente == null)
            {
                return NotFound();
            }

            return View(view_Cliente);
        }

        // POST: Clientes/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            if (_context.vw_clientes == null)
            {
                return Problem("Entity set 'ApplicationDbContext.vw_clientes'  is null.");
            }
            ApplicationUser? usuario = UsuarioLogado();

            // Only a row of the user's company is removed. Otherwise the save below writes nothing
            // and the user is still redirected to Index.
            var view_Cliente = await _context.vw_clientes.FindAsync(id);
            if (view_Cliente != null && view_Cliente.idEmpresa == usuario.EmpresaId)
            {
                _context.vw_clientes.Remove(view_Cliente);
            }
            
            await _context.SaveChangesAsync();
            return RedirectToAction(nameof(Index));
        }
        
        /// <summary>
        /// Answers under the api route with a flat list of id and full name, in alphabetical order.
        /// The list is empty when the company has no clients.
        /// </summary>
        [Route("api/[controller]")]
        [HttpGet]
        public async Task<ActionResult<IEnumerable<ClienteSimples>>> GetClientes()
        {
            string name = User.Identity.Name;

            //Busca o usuário logado 
            ApplicationUser? usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();

            //Cria a lista de clientes simples
            List<ClienteSimples> clientesSimples = new List<ClienteSimples>();

            //Procura os clientes cadastrados nessa empresa caso não ache retorna um NOT FOUND
            if(_context.vw_clientes == null)
            {
                return NotFound();
            }


            try
            {
                //Organiza clientes em ordem alfabetica 
                List<View_Cliente> clientes = _context.vw_clientes.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId).OrderBy(x => x.nomeCompleto).ToList();

                //Insere id e nome do cliente na lista de clientesSimples
                foreach (View_Cliente cliente in clientes)
                {
                    ClienteSimples clienteSimples = new ClienteSimples();
                    clienteSimples.idCliente = cliente.idCliente;
                    clienteSimples.nome = cliente.nomeCompleto;
                    clientesSimples.Add(clienteSimples);
                }
            }
            catch (System.Exception ex)
            {
                // The exception is written to the console and rethrown unchanged, so the caller
                // still sees the failure.
                System.Console.WriteLine(ex);
                throw;
            }

            return clientesSimples;
        }

        private bool View_ClienteExists(int id)
        {
          // The null-conditional makes a missing entity set count as "not found" (false).
          return (_context.vw_clientes?.Any(e => e.idCliente == id)).GetValueOrDefault();
        }

        /// <summary>
        /// Returns null when no user's email matches the identity name.
        /// </summary>
        private ApplicationUser? UsuarioLogado()
        {
            string name = User.Identity.Name;
            return _context.Users.Where(x => x.Email == name).FirstOrDefault();
        }
    }
    
}
