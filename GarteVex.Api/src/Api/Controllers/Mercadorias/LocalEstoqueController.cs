/*
 * Exposes LocalEstoque in the Mercadorias-v1 API group by closing Generic1Controller over the
 * entity and its LocalEstoqueDTOe and LocalEstoqueDTOs types; this class declares no endpoints of
 * its own.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using GarteVex.Application.DTOs;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Produtos;

namespace GarteVex.Api.Controllers.Mercadorias
{

	[Route("api/[controller]")]
	[ApiController]
	[ApiExplorerSettings(GroupName = "Mercadorias-v1")]
	public class LocalEstoqueController : Generic1Controller<LocalEstoque, LocalEstoqueDTOe, LocalEstoqueDTOs>
	{
		public LocalEstoqueController(EFContext context, IMapper mapper) : base(context, mapper)
		{
		}
	}
}
