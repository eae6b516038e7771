/*
 * Exposes Banco records under api/Bancos in the Cadastro-Geral-v1 group, taking every endpoint
 * from GenericController.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Geral;
using System.Linq.Expressions;

namespace GarteVex.Api.Controllers.Cadastros
{
    [Route("api/[controller]", Order = 1)]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Cadastro-Geral-v1")]
    public class BancosController : GenericController<Banco>
    {
        private readonly IMapper _mapper;
        /// <summary>
        /// The same mapper goes to the base controller and is also kept in _mapper for this class.
        /// </summary>
        public BancosController(EFContext context, IMapper mapper) : base(context, mapper)
        {
            _mapper = mapper;
        }
    }
}
