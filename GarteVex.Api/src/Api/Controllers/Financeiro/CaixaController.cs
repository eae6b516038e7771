/*
 * Reads and creates cash registers (Caixa) through EF Core, with AutoMapper converting between
 * entities and DTOs. Creating a register can also record an opening movement. When a starting
 * balance is given, it looks up the history entry flagged for opening change and adds a CaixaMov
 * for that amount. Both rows are then saved together.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Application.DTOs.Financeiro;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Enums;
using GarteVex.Domain.Models.Financeiro;
using GarteVex.Domain.Models.Transacao;

namespace GarteVex.Api.Controllers.Financeiro;

[ApiExplorerSettings(GroupName = "Financeiro-v1")]
[Route("api/[controller]")]
[ApiController]
public class CaixaController : ControllerBase
{
    private readonly EFContext _context;
    private readonly IMapper _mapper;
    public CaixaController(EFContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    [HttpGet]
    public async Task<ActionResult<CaixaDTOe>> Get(Guid? caixaid)
    {
        var caixa = new Caixa();

        // With no id, the first Caixa row is used, in whatever order the database returns the
        // rows.
        if (!caixaid.HasValue)
        {
            caixa = (await _context.Caixa.FirstOrDefaultAsync())!;
        }
        else
        {
            caixa = (await _context.Caixa.FirstOrDefaultAsync(c => c.Id == caixaid))!;
        }

        if (caixa == null)
        {
            return NotFound("Não exite(m) registro(s)!");
        }

        var caixaMapper = _mapper.Map<CaixaDTOs>(caixa);
        return Ok(caixaMapper);
    }

    [HttpPost]
    public async Task<ActionResult<CaixaDTOe>> CadastrarCaixa(CaixaDTOe caixa)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        var caixamap = _mapper.Map<Caixa>(caixa);

        _context.Caixa.Add(caixamap);

        // For example, a SaldoInicial of 150.00 adds an open movement of 150.00, while a zero
        // balance saves only the Caixa.
        if (caixa.SaldoInicial != Decimal.Zero)
        {
            var historico = await _context.Historicos.FirstOrDefaultAsync(h => h.TrocoInicial == true);

            // Returning here skips SaveChangesAsync, so the Caixa added above is not written
            // either.
            if (historico == null)
            {
                return NotFound("Não existe Histórico para caixa inicial configuradao!");
            }

            // The movement takes the new register's Id as read after Add and requires CondicaoId
            // to carry a value.
            CaixaMov cmov = new CaixaMov()
            {
                CaixaId = caixamap.Id,
                CondicaoId = caixa.CondicaoId!.Value,
                HistoricoId = historico.Id,
                Valor = caixa.SaldoInicial,
                Status = EstadoTransacao.Aberta
            };
            _context.CaixaMov.Add(cmov);

        }

        // One save writes the Caixa and, when present, its opening movement.
        await _context.SaveChangesAsync();
        var caixadto = _mapper.Map<CaixaDTOs>(caixamap);

        return CreatedAtAction("CadastrarCaixa", new { id = caixamap.Id }, caixadto);

    }
}
