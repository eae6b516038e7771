/*
 * Exposes the Unidade entity in the Mercadorias-v1 group through GenericController<Unidade>,
 * passing the context and mapper to the base; this class declares no endpoints of its own.
 */
using AutoMapper;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Geral;

namespace GarteVex.Api.Controllers.Mercadorias
{
	[ApiController]
	[ApiExplorerSettings(GroupName = "Mercadorias-v1")]
	[Route("api/[controller]", Order = 1)]
	public class UnidadesController : GenericController<Unidade>
	{
		private readonly IMapper _mapper;
		public UnidadesController(EFContext context, IMapper mapper) : base(context, mapper)
		{
			_mapper = mapper;
		}
	}
}
