/*
 * Lists and creates payment conditions (Condicao), each of which carries a related Forma. Reads
 * include Forma and project the rows into output DTOs. Creation saves the mapped entity and then
 * loads its Forma reference, so the returned DTO carries it.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Application.DTOs.Financeiro;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Geral;

namespace GarteVex.Api.Controllers.Financeiro;

[ApiExplorerSettings(GroupName = "Financeiro-v1")]
[Route("api/[controller]")]
[ApiController]
public class CondicoesController : ControllerBase
{
    private readonly EFContext _context;
    private readonly IMapper _mapper;
    public CondicoesController(EFContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    [HttpGet]
    public async Task<ActionResult<CondicoesDTOs>> Get(Guid? condicaoid)
    {
        var condicoes = new List<Condicao>();

        // Without an id, every condition is returned. With an id, only the matching rows are
        // returned.
        if (!condicaoid.HasValue)
        {
            condicoes = await _context.Condicoes
                .Include(e => e.Forma)
                .ToListAsync();
        }
        else
        {
            condicoes = await _context.Condicoes
                .Include(e => e.Forma)
                .Where(c => c.Id == condicaoid)
                .ToListAsync();
        }

        // An empty result, whether from an empty table or an unknown id, is reported as 404 with a
        // message.
        if (condicoes.Count == 0)
        {
            return NotFound("Não exite(m) registro(s)!");
        }

        var condicoesMapper = condicoes.AsQueryable().ProjectTo<CondicoesDTOs>(_mapper.ConfigurationProvider).ToList();

        return Ok(condicoesMapper);

    }

    [HttpPost]
    public async Task<ActionResult<CondicoesDTOe>> CadastrarCondicao(CondicoesDTOe condicao)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        var cond = _mapper.Map<Condicao>(condicao);

        _context.Condicoes.Add(cond);
        await _context.SaveChangesAsync();
        // Explicit loading fills the Forma navigation from the database after the save, so the DTO
        // mapped below can include it.
        await _context.Entry(cond).Reference(c => c.Forma).LoadAsync();

        var condsdto = _mapper.Map<CondicoesDTOs>(cond);

        return CreatedAtAction("CadastrarCondicao", new { id = cond.Id }, condsdto);

    }
}
