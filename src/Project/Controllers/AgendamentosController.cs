/*
 * Serves the appointment calendar under api/Agendamentos and scopes every read and write to the
 * signed-in user's company. Each action finds the current user by matching User.Identity.Name
 * against the Email column, then compares that user's EmpresaId with the appointment's idEmpresa
 * and answers NotFound on a mismatch, so another company's records look absent. Listing reads
 * vw_agenda for a date range. Creating turns an Agenda1 calendar event into an Agendamento whose
 * end comes from the service duration. Updating changes only the confirmation and attendance
 * codes. Deleting first logs a row in Agendamentos_alterados and then removes the appointment.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using zalvono.Areas.Identity.Data;
using zalvono.Models;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using System.Data;
using Microsoft.AspNetCore.Authorization;
using System.Numerics;
using System.Collections;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.AspNetCore.Identity;
using System.Security.Claims;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Project.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class AgendamentosController : Controller
    {
        private readonly ApplicationDbContext _context;

        public AgendamentosController(ApplicationDbContext context)
        {
            _context = context;
        }

        // GET: api/Agendamentos
        [HttpGet]
        public async Task<ActionResult<IEnumerable<Agenda1>>> GetAgendamentos([FromQuery] DateTime start, [FromQuery] DateTime end)
        {
            // The login name is used as the email key; if no user row matches, usuario is null and
            // the action answers NotFound below.
            var name = User.Identity.Name;
            var usuario = await _context.Users
            .AsNoTracking()
            .Where(x => x.Email == name)
            .FirstOrDefaultAsync();

            if (_context.vw_agenda == null || usuario == null) return NotFound();

            try
            {
                // Comparing .Date on both sides ignores the time of day, so only events whose
                // whole span lies within the requested days are kept; an event that starts before
                // the start day or ends after the end day is left out.
                var ret = await _context.vw_agenda.AsNoTracking().Where(e => e.End.Date <= end.Date && e.Start.Date >= start.Date && e.idEmpresa == usuario.EmpresaId).ToListAsync();

                return ret;
            }catch (Exception e)
            {
                // Logs the exception to the console and rethrows it, so the caller still sees the
                // failure.
                Console.WriteLine(e);
                throw;
            }
        }

        // GET: api/Agendamentos/5
        [HttpGet("{id}")]
        public async Task<ActionResult<Agendamento>> GetAgendamento(int id)
        {
            if (_context.Agendamentos == null)
            {
                return NotFound();
            }
            var name = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();
            var agendamento = await _context.Agendamentos.FindAsync(id);

            // Answering NotFound for another company's appointment keeps its existence hidden from
            // the caller.
            if (agendamento == null || agendamento.idEmpresa != usuario?.EmpresaId)
            {
                return NotFound();
            }

            return agendamento;
        }

        // PUT: api/Agendamentos/5/1/1
        // To protect from overposting attacks, see https://go.microsoft.com/fwlink/?linkid=2123754
        [HttpPut("{id}/{confirmacao}/{presenca}")]
        public async Task<IActionResult> PutAgendamento(int id, int confirmacao, int presenca)
        {
            var name = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();
            // Loaded without tracking so this copy can be attached and marked Modified below
            // without clashing with another tracked instance of the same key.
            var agendamento = _context.Agendamentos
                .AsNoTracking().Where(x => x.idagendamento == id)
                .FirstOrDefault();

            // A missing appointment answers BadRequest here, while one owned by another company
            // answers NotFound below.
            if (agendamento == null || id != agendamento.idagendamento)
            {
                return BadRequest();
            }

            if (agendamento.idEmpresa != usuario?.EmpresaId)
            {
                return NotFound();
            }

            // Only these two fields change in memory, but the Modified state makes SaveChanges
            // write every mapped column, taking the other values from the row just loaded.
            agendamento.conf_presenca = confirmacao;
            agendamento.presenca = presenca;

            _context.Entry(agendamento).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // After a concurrency failure AgendamentoExists decides the answer: a row that is
                // gone gives NotFound, and a row that still exists rethrows the exception.
                if (!AgendamentoExists(id))
                {
                    return NotFound();
                }
                else
                {
                    throw;
                }
            }

            return NoContent();
        }

        // POST: api/Agendamentos
        // To protect from overposting attacks, see https://go.microsoft.com/fwlink/?linkid=2123754
        [HttpPost]
        public async Task<ActionResult<Agenda1>> PostSchedulerEvent(Agenda1 agenda1)
        {
            string name = User.Identity.Name;

            ApplicationUser usuario = _context.Users
                    .Where(x => x.Email == name).FirstOrDefault();

            // procedimento holds the service id; the service's tempo sets the appointment length
            // below.
            var servico = _context.Servicos.AsNoTracking()
                .Where(x => x.idServico == agenda1.procedimento).FirstOrDefault();

            if (_context.Agendamentos == null)
            {
                return Problem("Entity set 'SchedulerDbContext.Events'  is null.");
            }

            if (usuario == null || servico == null)
            {
                return BadRequest();
            }

            var agendamento = new Agendamento();

            // Starts from the client-supplied Id; after saving, agenda1.Id is read back from the
            // entity, so the response carries whatever key the save left on it.
            agendamento.idagendamento = agenda1.Id;
            agendamento.idcliente = agenda1.paciente;
            agendamento.idProfissional = agenda1.ResourceId;
            agendamento.idServico = agenda1.procedimento;
            agendamento.idEmpresa = usuario.EmpresaId;
            agendamento.dataInicio = agenda1.Start;
            // New appointments start with both attendance codes at 0; within this controller only
            // PutAgendamento changes them.
            agendamento.presenca = 0;
            agendamento.conf_presenca = 0;
            // The end is the start plus tempo in minutes: a Start of 09:00 with tempo 45 gives a
            // dataFim of 09:45.
            agendamento.dataFim = agenda1.Start.AddMinutes(servico.tempo);

            _context.Agendamentos.Add(agendamento);
            await _context.SaveChangesAsync();

            agenda1.Id = agendamento.idagendamento;

            // The Location header points at GetAgendamento with the saved id, and the body echoes
            // the Agenda1 that was posted.
            return CreatedAtAction("GetAgendamento", new { id = agenda1.Id }, agenda1);
        }

        // DELETE: api/Agendamentos/5/1/1
        [HttpDelete("{id}/{idTipo}/{idMotivo}")]
        public async Task<IActionResult> DeleteAgenda1(int id, int idTipo, int idMotivo)
        {
            if (_context.Agendamentos == null)
            {
                return NotFound();
            }

            // Both idTipo and idMotivo must be non-zero; a zero in either means no reason was
            // chosen, and nothing is deleted.
            if (idTipo != 0 && idMotivo != 0)
            {
                var name = User.Identity.Name;
                ApplicationUser usuario = _context.Users.Where(x => x.Email == name).FirstOrDefault();
                var agendamento = await _context.Agendamentos.FindAsync(id);

                if (agendamento == null || agendamento.idEmpresa != usuario?.EmpresaId)
                {
                    return NotFound();
                }

                // The history row is saved in its own SaveChanges before the removal, so it stays
                // in place even if the delete that follows fails.
                var agendamento_alterado = new Agendamentos_alterados();
                
                //INSERIR REGISTRO DE AGENDAMENTO CANCELADO/REMARCADO
                agendamento_alterado.idCliente = Convert.ToInt32(agendamento.idcliente);
                agendamento_alterado.idProfissional = Convert.ToInt32(agendamento.idProfissional);
                agendamento_alterado.idServico = Convert.ToInt32(agendamento.idServico);
                agendamento_alterado.idEmpresa = agendamento.idEmpresa;
                agendamento_alterado.idTipo = idTipo;
                agendamento_alterado.idMotivo = idMotivo;
                agendamento_alterado.dataCancelada = agendamento.dataInicio;
                agendamento_alterado.observacao = "";

                _context.Agendamentos_alterados.Add(agendamento_alterado);
                await _context.SaveChangesAsync();

                _context.Agendamentos.Remove(agendamento);
                await _context.SaveChangesAsync();
            }
            else
            {
                // ViewBag and View come from the Controller base class, so this branch renders the
                // NotFound view with a message instead of returning a status-code result.
                ViewBag.ErrorMessage = "Nenhuma justificativa foi selecionada. O agendamento não foi excluído!";
                return View("NotFound");

            }

            return NoContent();
        }

        private bool AgendamentoExists(int id)
        {
            // The ?. operator and GetValueOrDefault turn a null set into false; otherwise Any runs
            // an existence query on the key.
            return (_context.Agendamentos?.Any(e => e.idagendamento == id)).GetValueOrDefault();
        }
    }
}
