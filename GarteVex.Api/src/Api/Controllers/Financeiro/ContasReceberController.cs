/*
 * Routes api/ContasReceber to GenericController closed over the Conta entity, the same entity
 * ContasController serves, and declares no actions of its own.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using GarteVex.Application.DTOs.Financeiro;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Financeiro;

namespace GarteVex.Api.Controllers.Financeiro
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Financeiro-v1")]
    public class ContasReceberController : GenericController<Conta>
    {
        private readonly IMapper _mapper;
        public ContasReceberController(EFContext context, IMapper mapper) : base(context, mapper)
        {
            _mapper = mapper;
        }
    }
}
