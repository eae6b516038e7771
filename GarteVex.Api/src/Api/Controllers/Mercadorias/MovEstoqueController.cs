/*
 * Accepts a stock movement as MovEstoqueDTOe, hands it to CoreEstoque.MovEstoque and turns the
 * outcome into an HTTP status; the injected context and mapper are only stored.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Api.Controllers.Core;
using GarteVex.Application.DTOs;
using GarteVex.Application.DTOs.Produto;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Fiscal;
using GarteVex.Domain.Models.Produtos;
using System;
using System.Threading.Tasks;
using AutoMapper;

namespace GarteVex.Api.Controllers.Mercadorias
{
	[Route("api/[controller]")]
	[ApiController]
	[ApiExplorerSettings(GroupName = "Mercadorias-v1")]
	public class MovEstoqueController : ControllerBase
	{
		private readonly EFContext _context;
		private readonly IMapper _mapper;
		private readonly CoreEstoque _coreEstoque;

		public MovEstoqueController(EFContext context, IMapper mapper, CoreEstoque coreEstoque)
		{
			_context = context;
			_mapper = mapper;
			_coreEstoque = coreEstoque;
		}

		[HttpPost]
		public async Task<ActionResult<MovEstoqueDTOe>> MovimentarEstoque(MovEstoqueDTOe mov_estoque)
		{
			if (!ModelState.IsValid) { return BadRequest(ModelState); }

			try
			{
				ActionResult<MovEstoqueDTOe> res = await _coreEstoque.MovEstoque(mov_estoque);
				// Whatever MovEstoque returns is wrapped as the body of a 201 response.
				return StatusCode(StatusCodes.Status201Created, res);
			}
			catch (Exception ex)
			{
				// Any exception becomes a 500 whose body is only the inner exception, which is
				// null when the thrown exception has none.
				return StatusCode(StatusCodes.Status500InternalServerError, ex.InnerException);
			}
		}
	}
}
