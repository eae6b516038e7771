/*
 * Lists, creates, deletes and updates cash-register movements (CaixaMov), with each request
 * working directly on the EF context. Reads eagerly load the related Caixa, Historico and
 * Condicao, and AutoMapper then projects them into output DTOs. Writes map input DTOs to entities
 * and call SaveChangesAsync once. An update copies the incoming DTO onto the tracked row. If a
 * concurrency failure hits a row that no longer exists, it is reported as not found.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Application.DTOs.Financeiro;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Financeiro;
using GarteVex.Domain.Models.Transacao;

namespace GarteVex.Api.Controllers.Financeiro;


[ApiExplorerSettings(GroupName = "Financeiro-v1")]
[Route("api/[controller]")]
[ApiController]
public class CaixaMovController : ControllerBase
{
    private readonly EFContext _context;
    private readonly IMapper _mapper;
    public CaixaMovController(EFContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    [HttpGet]
    public async Task<ActionResult<CaixaMovDTOs>> Get(Guid? caixamovid)
    {
        // Both branches produce a list, so a lookup by id returns a list rather than a single
        // object.
        List<CaixaMov> caixa = new List<CaixaMov>();

        if (!caixamovid.HasValue)
        {
            caixa = await _context.CaixaMov
                .Include(e => e.Caixa)
                .Include(e => e.Historico)
                .Include(e => e.Condicao)
                .ToListAsync();
        }
        else
        {
            caixa = await _context.CaixaMov
                .Include(e => e.Caixa)
                .Include(e => e.Historico)
                .Include(e => e.Condicao)
                .Where(c => c.Id == caixamovid)
                .ToListAsync();
        }

        // An empty result is reported as 404, whether it comes from an empty table or from an id
        // with no match.
        if (caixa.Count == 0)
        {
            return NotFound("Não exite(m) registro(s)!");
        }

        // The projection runs over the list already loaded, so the DTO mapping sees the
        // navigations brought in by the Include calls.
        var caixaMapper = caixa.AsQueryable().ProjectTo<CaixaMovDTOs>(_mapper.ConfigurationProvider).ToList();
        return Ok(caixaMapper);
    }

    [HttpPost]
    public async Task<ActionResult<CaixaMovDTOe>> CadastrarCaixaMov(CaixaMovDTOe caixamov)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        var caixamap = _mapper.Map<CaixaMov>(caixamov);

        _context.CaixaMov.Add(caixamap);
        await _context.SaveChangesAsync();


        var caixadto = _mapper.Map<CaixaMovDTOs>(caixamap);

        return CreatedAtAction("CadastrarCaixaMov", new { id = caixamap.Id }, caixadto);

    }

    [HttpDelete("{id}")]
    public async Task<ActionResult> Delete(Guid id)
    {
        // The row is loaded first so that a missing id yields 404 instead of a failed delete.
        var caixaMov = await _context.CaixaMov.FirstOrDefaultAsync(x => x.Id.Equals(id));

        if (caixaMov == null)
        {
            return NotFound();
        }
        
        _context.Remove(caixaMov);
        await _context.SaveChangesAsync();

        return NoContent();
    }


    [HttpPut("{id}")]
    public async Task<ActionResult<CaixaMovDTOs>> AtualizarConta(Guid id, CaixaMovDTOs caixamov)
    {
        // The route id and the body id must match before any database access happens.
        if (id != caixamov.Id)
        {
            return BadRequest("O ID da conta não corresponde ao ID fornecido na solicitação.");
        }

        var movExistente = await _context.CaixaMov.FindAsync(id);

        if (movExistente == null)
        {
            return NotFound("Conta não encontrada.");
        }

        // Mapping onto the existing instance overwrites its fields in place instead of creating a
        // new entity.
        _mapper.Map(caixamov, movExistente);

        try
        {
            _context.CaixaMov.Update(movExistente);
            await _context.SaveChangesAsync();
            var contasAtualizado = _mapper.Map<CaixaMovDTOs>(movExistente);
            return Ok(contasAtualizado);

        }
        catch (DbUpdateConcurrencyException)
        {
            // A concurrency failure becomes a 404 only when the row is gone. Otherwise the
            // exception propagates.
            if (!CaixaMovExists(id))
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
    /// Runs a synchronous existence query and is called only from the concurrency handler above.
    /// </summary>
    private bool CaixaMovExists(Guid id)
    {
        return _context.CaixaMov.Any(e => e.Id == id);
    }
}
