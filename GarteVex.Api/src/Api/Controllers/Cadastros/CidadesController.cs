/*
 * Exposes Cidade records under api/Cidades in the Cadastro-Geral-v1 group, with all endpoints
 * inherited from GenericController.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Geral;
using System.Linq.Expressions;
using GarteVex.Controllers;

namespace GarteVex.Api.Controllers.Cadastros
{    
    [Route("api/[controller]", Order = 1)]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Cadastro-Geral-v1")]
    public class CidadesController : GenericController<Cidade>
    {
        private readonly IMapper _mapper;
        /// <summary>
        /// The mapper is passed to the base controller and also stored in _mapper.
        /// </summary>
        public CidadesController(EFContext context, IMapper mapper) : base(context, mapper)
        {
            _mapper = mapper;
        }
    }
}
