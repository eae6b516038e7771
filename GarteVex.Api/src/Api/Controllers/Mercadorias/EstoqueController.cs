/*
 * Reads stock entries with their storage location and product loaded, either for every product or
 * for one product, and returns them as EstoqueDTOs built through the AutoMapper configuration.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Api.Controllers.Core;
using GarteVex.Application.DTOs;
using GarteVex.Application.DTOs.Produto;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models;
using GarteVex.Domain.Models.Arquivos;
using GarteVex.Domain.Models.Produtos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarteVex.Api.Controllers.Mercadorias
{
	[Route("api/[controller]")]
	[ApiController]
	[ApiExplorerSettings(GroupName = "Mercadorias-v1")]
	public class EstoqueController : ControllerBase
	{
		private readonly IMapper _mapper;
		protected EFContext _context { get; set; }

		public EstoqueController(EFContext context, IMapper mapper)
		{
			_context = context;
			_mapper = mapper;
		}

		[HttpGet]
		public async Task<ActionResult<EstoqueDTOs>> Get(Guid produtoid)
		{
			var item = new Produto();
			List<Estoque> estoques;
			List<EstoqueDTOs> estoqueDTOs;

			// Guid.Empty, which is also what a missing produtoid query value binds to, means all
			// stock; here an empty result still returns 200 with an empty list.
			if (produtoid == Guid.Empty)
			{
				estoques = await _context.Estoque.Include(e => e.LocalEstoque).Include(p => p.Produto).ToListAsync();
			}
			else
			{
				item = await _context.Produtos.FirstOrDefaultAsync(p => p.Id == produtoid);
				// The product is looked up first so that a missing product and a product without
				// stock give distinct 404 messages.
				if (item == null) { return NotFound("Este item não existe"); }

				estoques = await _context.Estoque.Include(e => e.LocalEstoque).Include(p => p.Produto).Where(c => c.ProdutoId == produtoid).ToListAsync();
				if (estoques == null || estoques.Count == 0) { return NotFound($"Não existe estoque para o item! {item.Nome}"); }
			}

			//converte List<Estoque> para IQueryable<Estoque> -> .AsQueryable() e List<EstoqueDTO>
			estoqueDTOs = estoques.AsQueryable().ProjectTo<EstoqueDTOs>(_mapper.ConfigurationProvider).ToList();

			// The DTOs are projected from the already loaded list in memory, not in the database
			// query.
			return Ok(estoqueDTOs);
		}
	}
}
