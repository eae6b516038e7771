/*
 * Lists and creates Movimento records through EFContext, using AutoMapper between the entity and
 * the MovimentoDTOs and MovimentoDTOe shapes. Reads eagerly load each movement's Empresa before
 * projecting to the output DTO. Creation validates the model, maps it to an entity, saves it and
 * maps it back for the 201 response. Only these two actions exist here.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Application.DTOs.Venda;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Fiscal;
using GarteVex.Domain.Models.Financeiro;

namespace GarteVex.Api.Controllers.Financeiro
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Financeiro-v1")]
    public class MovimentosController : ControllerBase
    {
        private readonly EFContext _context;
        private readonly IMapper _mapper;

        public MovimentosController(EFContext context, IMapper mapper)
        {
            _context = context;
            _mapper = mapper;
        }

        /// <summary>
        /// Without movimentoid all movements are loaded; with it, the same Empresa include is
        /// filtered to one Id.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult<MovimentoDTOs>> Get(Guid? movimentoid)
        {
            List<Movimento> movimentos;
            if (movimentoid == null)
            {
                movimentos = await _context.Movimentos
                    .Include(e => e.Empresa)
                    .ToListAsync();
            }
            else
            {
                movimentos = await _context.Movimentos
                    .Include(e => e.Empresa)
                    .Where(c => c.Id == movimentoid)
                    .ToListAsync();
            }

            // No rows in either mode gives 404 with the same message.
            if (movimentos.Count == 0)
            {
                return NotFound("Não exite(m) registro(s)!");
            }

            // Mapping runs in memory over the list already loaded with Empresa, so the DTO can use
            // that navigation.
            var movimentoDTOs = movimentos.AsQueryable().ProjectTo<MovimentoDTOs>(_mapper.ConfigurationProvider).ToList();

            return Ok(movimentoDTOs);
        }


        [HttpPost]
        public async Task<ActionResult<MovimentoDTOe>> CadastrarMovimento(MovimentoDTOe movimento)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState);
            }

            // Only fields present on MovimentoDTOe reach the new entity; the save then assigns the
            // persisted state read back below.
            var _movimento = _mapper.Map<Movimento>(movimento);

            _context.Movimentos.Add(_movimento);
            await _context.SaveChangesAsync();

            var _movimentoDTOs = _mapper.Map<MovimentoDTOs>(_movimento);

            // Answers 201 naming this same action, with the new Id as the route value and the
            // mapped entity as the body.
            return CreatedAtAction("CadastrarMovimento", new { _movimento.Id }, _movimentoDTOs);
        }
    }
}
