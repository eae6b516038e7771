/*
 * Serves product create, read, patch and delete under api/Produtos, plus file attachments per
 * product, working directly on EFContext. Reads go through CarregarProdutosAsync, which flattens
 * each product and its related brand, group, unit, tax codes, item type and origin into a
 * ProdutoDTO; the two GET actions differ only in the id, skip and take they pass. Writes map DTOs
 * to Produto entities with AutoMapper and save at once, and attachments are kept as byte arrays
 * linked by ProdutoId.
 */
using AutoMapper;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Application.DTOs;
using GarteVex.Application.DTOs.Produto;
using GarteVex.Domain.Models.Arquivos;
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Geral;
using GarteVex.Domain.Models.Produtos;
using GarteVex.DataContext.Context;

namespace GarteVex.Api.Controllers.Mercadorias
{
	[ApiController]
	[ApiExplorerSettings(GroupName = "Mercadorias-v1")]
	[Route("api/[controller]", Order = 1)]
	public class ProdutosController : ControllerBase 
	{
		private readonly IMapper _mapper;
		protected EFContext _context { get; set; }
		public ProdutosController(EFContext context, IMapper mapper)
		{
			_context = context;
			_mapper = mapper;
		}

		/// <summary>
		/// Skip is one-based, so skip 1 starts at the first product. Página is derived from skip
		/// with a fixed size of 25, so skip 26 gives page 2, and with 60 products Total_Páginas is
		/// ceil(60/25) = 3.
		/// </summary>
		[HttpGet("{skip:int}/{take:int}")]
		public async Task<ActionResult<List<ProdutoDTO>>> Get(int skip = 1, int take = 25)
		{
			if(take > 25)
			{
				return BadRequest("Somente 25 Registros podem ser retornados a cada solicitãção.");
			}
			var total = await _context.Produtos.AsNoTracking().CountAsync();
			var pages = (int)Math.Ceiling((total/25.0));
			var page = (int)Math.Ceiling((skip/25.0));

			var produtos = await CarregarProdutosAsync(null, skip, take);

			if (produtos == null) return NotFound();

			return Ok(new
			{
				Total = total,
				Página = page,
				Total_Páginas = pages,
				Skip = skip,
				Take = take,
				Produtos = produtos
				});			
		}

		[HttpPost]
		public async Task<ActionResult<ProdutoDTOe>> CriarProduto(ProdutoDTOe produtoDTO)
        {
            if (!ModelState.IsValid) return BadRequest(ModelState);

            if (produtoDTO == null) return BadRequest("Dados inválidos!");

            Produto produto = _mapper.Map<Produto>(produtoDTO);
            // A fresh Id is set after mapping, replacing whatever the mapping put there.
            produto.Id = Guid.NewGuid();
            _context.Produtos.Add(produto);

            await _context.SaveChangesAsync();
            ProdutoDTOe produtoDTOe = _mapper.Map<ProdutoDTOe>(produto);
            return CreatedAtAction(nameof(CriarProduto), new { id = produto.Id }, produtoDTOe);
        }

		[HttpDelete("{id}")]
        public async Task<ActionResult> Delete(Guid id)
        {
			Produto? produto = await _context.Produtos.FirstOrDefaultAsync(x => x.Id.Equals(id));

            if (produto == null) return NotFound();

			_context.Remove(produto);
			await _context.SaveChangesAsync();

			return NoContent();
		}

		/// <summary>
		/// Without an id every product is returned in one list; an unknown id gives 200 with an
		/// empty list, not 404.
		/// </summary>
		[HttpGet]
		public async Task<ActionResult<ProdutoDTOe>> Get(Guid? id = null)
		{
			var produtos = await CarregarProdutosAsync(id);
			return Ok(produtos);
		}

		/// <summary>
		/// The defaults of skip 1 and take int.MaxValue mean no paging; Math.Max keeps a skip of 0
		/// or below from giving a negative offset.
		/// </summary>
		private async Task<List<ProdutoDTO>> CarregarProdutosAsync(Guid? id, int skip = 1, int take = int.MaxValue)
		{
			var produtos = _context.Produtos.AsNoTracking();
			if(id.HasValue)
			{
				produtos = produtos.Where(c => c.Id == id);
			}

			return await produtos.Skip(Math.Max(skip - 1, 0)).Take(take).Include(m => m.Marca).Include(g => g.Grupo).Include(u => u.Unidade).Include(n => n.NCM)
				.Include(c => c.CEST).Include(t => t.TipoItem).Include(o => o.CSTOrigem)
				.Select(c => new ProdutoDTO
				{
					Id = c.Id,
					Codigo = c.Codigo,
					Nome = c.Nome,
					Referencia = c.Referencia,
					GTIN = c.GTIN,
					PesoLiquido = c.PesoLiquido,
					PesoBruto = c.PesoBruto,
					Marca = c.Marca!.Nome,
					Grupo = c.Grupo!.Nome,
					Unidade = c.Unidade!.Nome,
					NCM = c.NCM!.Codigo + " - " + c.NCM.Descricao,
					CEST = c.CEST!.Codigo + " - " + c.CEST.Descricao,
					TipoItem = c.TipoItem!.Tipo,
					CSTOrigem = c.CSTOrigem!.Origem,
					MovEstoque = c.MovEstoque,
					Grade = c.Grade,
					Composicao = c.Composicao,
					Complemento = c.Complemento
				}).ToListAsync();
		}

		[HttpPatch("{id}")]
		public async Task<ActionResult<ProdutoDTOe>> AtualizarProduto(Guid id, [FromBody] JsonPatchDocument<ProdutoDTOe>? patchDocument)
		{
			if (patchDocument == null)
			{
				return BadRequest("O corpo da solicitação não pode ser nulo.");
			}

			var item = await _context.Produtos.FindAsync(id);
			if(item == null)
			{
				return NotFound();
			}

			// The tracked entity is mapped to a DTO and the patch is applied to that DTO, with
			// errors recorded in ModelState. Only a valid result is mapped back onto the entity,
			// so an invalid patch leaves the row unchanged.
			ProdutoDTOe produtoDTO = _mapper.Map<ProdutoDTOe>(item);

			patchDocument.ApplyTo(produtoDTO, ModelState);

			if (!ModelState.IsValid)
			{
				return BadRequest(ModelState);
			}

			_mapper.Map(produtoDTO, item);

			await _context.SaveChangesAsync();

			return Ok(produtoDTO);
		}
		

		/// <summary>
		/// The product id comes from the query string, and the whole upload is buffered in memory
		/// before it is stored.
		/// </summary>
		[HttpPost("arquivo")]
		public async Task<ActionResult> PostDocumento(Guid id, IFormFile? arquivo)
		{
			if (arquivo == null || arquivo.Length == 0)
			{
				return BadRequest("Arquivo inválido");
			}

			var item = await _context.Produtos.FindAsync(id);
			if (item == null)
			{
				return NotFound();
			}

			using (var stream = new MemoryStream())
			{
				await arquivo.CopyToAsync(stream);
				// Numero is one above the highest across every product's files, or 1 when the
				// table is empty, because Max over int? yields null there; with a highest of 7 the
				// new file gets 8.
				var imagem = new ProdutoArquivo
				{
					Id = Guid.NewGuid(),
					Numero = (_context.ProdutoArquivos.Max(b => (int?)b.Numero)) + 1 ?? 1,
					Documento = stream.ToArray(),
					ProdutoId = id
				};

				_context.ProdutoArquivos.Add(imagem);
				await _context.SaveChangesAsync();

				// The Location header points to GetDocumento with the product id, and that action
				// lists all files of the product.
				return CreatedAtAction(nameof(GetDocumento), new { id = id }, imagem);
			}
		}

		[HttpGet("arquivo/{id}")]
		public async Task<ActionResult<ProdutoArquivoDTO>> GetDocumento(Guid id)
		{
			var item = await _context.Produtos.FindAsync(id);
			if (item == null)
			{
				return NotFound();
			}

			var arquivos = await _context.ProdutoArquivos.Include(p => p.Produto).Where(arquivo => arquivo.ProdutoId == id).ToListAsync();

			// A 404 covers both an unknown product and a product with no files.
			if (arquivos == null || arquivos.Count == 0) return NotFound();

			var dto = _mapper.Map<List<ProdutoArquivoDTO>>(arquivos);

			return Ok(dto);
		}
 
	}

	
}
