/*
 * Exposes routes under api/Agenda1 that mirror the appointment routes. Only the single-item GET
 * and the PUT reach the database through the injected context; the other actions answer without
 * reading or writing data. The PUT attaches the incoming Agenda1 as modified and saves it, and its
 * concurrency handler relies on Agenda1Exists.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using zalvono.Areas.Identity.Data;
using zalvono.Models;
using System.Collections;
using System.Data;

namespace Project.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class Agenda1Controller : ControllerBase
    {
        /// <summary>
        /// Per-request database context supplied by dependency injection.
        /// </summary>
        private readonly ApplicationDbContext _context;

        public Agenda1Controller(ApplicationDbContext context)
        {
            _context = context;
        }

        // GET: api/Agenda1
        [HttpGet]
        public async Task<ActionResult<IEnumerable<Agenda1>>> GetAgenda1([FromQuery] DateTime start, [FromQuery] DateTime end)
        {
            return new List<Agenda1>();
        }

        // GET: api/Agenda1/5
        [HttpGet("{id}")]
        public async Task<ActionResult<Agendamento>> GetAgenda1(int id)
        {
            // FindAsync checks already tracked entities first and only then queries by key; a
            // missing id yields null, which is returned as the value instead of a NotFound result.
            var agenda1 = await _context.Agendamentos.FindAsync(id);
            return agenda1;
        }

        // PUT: api/Agenda1/5/1/1
        // To protect from overposting attacks, see https://go.microsoft.com/fwlink/?linkid=2123754
        [HttpPut("{id}/{confirmacao}/{presenca}")]
        public async Task<IActionResult> PutAgenda1(int id, int confirmacao, int presenca,Agenda1 agenda1)
        {
            // The route id must equal the body's Id, so a body aimed at a different record is
            // rejected before anything is saved.
            if (id != agenda1.Id)
            {
                return BadRequest();
            }

            // Marking the whole entity Modified makes SaveChanges write every mapped column from
            // the request body, not only the ones that changed.
            _context.Entry(agenda1).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // Agenda1Exists returns false for every id, so a concurrency failure here always
                // ends as 404.
                if (!Agenda1Exists(id))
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

        // POST: api/Agenda1
        // To protect from overposting attacks, see https://go.microsoft.com/fwlink/?linkid=2123754
        [HttpPost]
        public async Task<ActionResult<Agenda2>> PostSchedulerEvent(Agenda2 agenda1)
        {
            return CreatedAtAction("GetSchedulerEvent", new { id = agenda1.Id }, agenda1);
        }

        // DELETE: api/Agenda1/5/1/1
        [HttpDelete("{id}/{idTipo}/{idMotivo}")]
        public async Task<IActionResult> DeleteAgenda1(int id, int idTipo, int idMotivo)
        {
            return NoContent();
        }

        private bool Agenda1Exists(int id)
        {
            return false;
        }
    }
}
