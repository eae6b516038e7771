/*
 * Exposes HTTP endpoints to list, create, update and delete Conta records through the injected
 * EFContext, using AutoMapper to move between the entity and the ContasDTOe input and ContasDTOs
 * output shapes. Reads load Banco and Empresa with its Pessoa before projecting to the output DTO.
 * Writes map the input DTO onto an entity, save it, and map the saved entity back for the
 * response. Each action calls SaveChangesAsync itself, so every request commits on its own.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Application.DTOs.Financeiro;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Financeiro;
using GarteVex.Domain.Models.Geral;

namespace GarteVex.Api.Controllers.Financeiro
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Financeiro-v1")]
    public class ContasController : ControllerBase
    {
        private readonly EFContext _context;
        private readonly IMapper _mapper;

        public ContasController(EFContext context, IMapper mapper)
        {
            _context = context;
            _mapper = mapper;
        }

        /// <summary>
        /// With no contaid every account is returned; with one, the same eager loads are filtered
        /// to that Id, so the result is a list of zero or one item.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult<ContasDTOs>> Get(Guid? contaid)
        {
            List<Conta> contas;
            if (contaid == null)
            {
                contas = await _context.Contas
                    .Include(e => e.Banco)
                    .Include(e => e.Empresa)
                    .ThenInclude(e => e.Pessoa)
                    .ToListAsync();
            }
            else
            {
                contas = await _context.Contas
                    .Include(e => e.Banco)
                    .Include(e => e.Empresa)
                    .ThenInclude(e => e.Pessoa)
                    .Where(c => c.Id == contaid)
                    .ToListAsync();
            }

            // An empty result gives 404 in both modes, so an empty table is reported the same way
            // as an unknown Id.
            if (contas.Count == 0)
            {
                return NotFound("Não exite(m) registro(s)!");
            }

            // ProjectTo runs over the already loaded list, so the mapping happens in memory on the
            // included Banco and Empresa data.
            var contasDTOs = contas.AsQueryable().ProjectTo<ContasDTOs>(_mapper.ConfigurationProvider).ToList();

            return Ok(contasDTOs);
        }


        [HttpPost]
        public async Task<ActionResult<ContasDTOe>> CadastrarConta(ContasDTOe conta)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState);
            }

            // The new entity is built only from the DTO; the Id is read back after
            // SaveChangesAsync for the response.
            var _conta = _mapper.Map<Conta>(conta);

            _context.Contas.Add(_conta);
            await _context.SaveChangesAsync();

            var _contaDTOs = _mapper.Map<ContasDTOs>(_conta);

            // Answers 201 with the mapped DTO, passing the new Id as the route value for the named
            // action.
            return CreatedAtAction("CadastrarConta", new { _conta.Id }, _contaDTOs);
        }

        [HttpDelete("{id}")]
        public async Task<ActionResult> Delete(Guid id)
        {
            // Looks the row up by key; a missing Id returns 404 before anything is removed.
            var item = await _context.Contas.FirstOrDefaultAsync(x => x.Id.Equals(id));

            if (item == null)
            {
                return NotFound();
            }

            _context.Remove(item);
            await _context.SaveChangesAsync();
            return NoContent();
        }

        [HttpPut("{id}")]
        public async Task<ActionResult<ContasDTOe>> AtualizarConta(Guid id, ContasDTOe conta)
        {
            if (id == Guid.Empty)
            {
                return BadRequest("O ID da conta não foi fornecido na solicitação.");
            }

            // FindAsync checks the context's tracked entities before querying, and the result is
            // tracked, which the in-place mapping below relies on.
            var contaExistente = await _context.Contas.FindAsync(id);
            if (contaExistente == null)
            {
                return NotFound("Conta não encontrada.");
            }

            // Copies the DTO's values onto the tracked entity in place, so no second instance with
            // the same key is attached.
            _mapper.Map(conta, contaExistente);

            try
            {
                // Update marks the whole entity as modified, so every mapped column is written,
                // not only the changed ones.
                _context.Contas.Update(contaExistente);
                await _context.SaveChangesAsync();

                var _contaDTOs = _mapper.Map<ContasDTOs>(contaExistente);

                return Ok(_contaDTOs);

            }
            catch (DbUpdateConcurrencyException)
            {
                // On a concurrency conflict the row is checked again: if it has vanished the
                // caller gets 404, otherwise the exception is rethrown unchanged.
                if (!ContaExists(id))
                {
                    return NotFound("Conta não encontrada.");
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs a synchronous existence query by key; used only from the concurrency handler above.
        /// </summary>
        private bool ContaExists(Guid id)
        {
            return _context.Contas.Any(e => e.Id == id);
        }
    }
}
