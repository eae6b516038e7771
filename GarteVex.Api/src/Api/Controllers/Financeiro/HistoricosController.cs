/*
 * Lists and creates Historico records through EFContext, mapping entities to HistoricoDTOs on read
 * and HistoricoDTOe input to entities on write. It offers only these two actions. Reads load no
 * related data, unlike the other financial controllers.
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

namespace GarteVex.Api.Controllers.Financeiro
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Financeiro-v1")]
    public class HistoricosController : ControllerBase
    {
        private readonly EFContext _context;
        private readonly IMapper _mapper;

        public HistoricosController(EFContext context, IMapper mapper)
        {
            _context = context;
            _mapper = mapper;
        }

        /// <summary>
        /// A null historicoid returns every row; a value filters to that Id, giving a list of zero
        /// or one item.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult<HistoricoDTOs>> Get(Guid? historicoid)
        {
            List<Historico> historicos;
            if (historicoid == null)
            {
                historicos = await _context.Historicos
                    .ToListAsync();
            }
            else
            {
                historicos = await _context.Historicos
                    .Where(c => c.Id == historicoid)
                    .ToListAsync();
            }

            // Both modes answer 404 when nothing is found, including when the table is empty.
            if (historicos.Count == 0)
            {
                return NotFound("Não exite(m) registro(s)!");
            }

            // The projection runs in memory over the loaded list rather than being pushed into the
            // database query.
            var historicoDTOs = historicos.AsQueryable().ProjectTo<HistoricoDTOs>(_mapper.ConfigurationProvider).ToList();

            return Ok(historicoDTOs);
        }


        [HttpPost]
        public async Task<ActionResult<HistoricoDTOe>> CadastrarHistorico(HistoricoDTOe historico)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState);
            }

            // The DTO is mapped to a new entity, added and saved in one step; the Id used in the
            // response is read after the save.
            var _historico = _mapper.Map<Historico>(historico);

            _context.Historicos.Add(_historico);
            await _context.SaveChangesAsync();

            var _historicoDTOs = _mapper.Map<HistoricoDTOs>(_historico);

            // Returns 201 pointing at this same action name, with the saved entity mapped to the
            // output DTO as the body.
            return CreatedAtAction("CadastrarHistorico", new { _historico.Id }, _historicoDTOs);
        }
    }
}
