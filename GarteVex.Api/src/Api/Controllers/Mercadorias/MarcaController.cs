/*
 * Exposes the Marca entity in the Mercadorias-v1 group through GenericController<Marca>, passing
 * the context and mapper to the base; this class declares no endpoints of its own.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Geral;
using GarteVex.Domain.Models.Produtos;

namespace GarteVex.Api.Controllers.Mercadorias
{
	[ApiController]
	[ApiExplorerSettings(GroupName = "Mercadorias-v1")]
	[Route("api/[controller]", Order = 0)]
	public class MarcaController : GenericController<Marca>
	{
		private readonly IMapper _mapper;
		public MarcaController(EFContext context, IMapper mapper) : base(context, mapper)
		{
			_mapper = mapper;
		}
	}
}
