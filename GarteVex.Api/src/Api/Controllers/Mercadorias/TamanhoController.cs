/*
 * Exposes the Tamanho entity in the Mercadorias-v1 group through GenericController<Tamanho>,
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
	public class TamanhoController : GenericController<Tamanho>
	{
		private readonly IMapper _mapper;
		public TamanhoController(EFContext context, IMapper mapper) : base(context, mapper)
		{
			_mapper = mapper;
		}
	}
}
