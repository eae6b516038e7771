using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Application.DTOs;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Produtos;

namespace GarteVex.Api.Controllers.Core
{
    public class CoreEstoque
    {
		private readonly EFContext _context;
		private readonly IMapper _mapper;

		public CoreEstoque(EFContext context, IMapper mapper)
		{
			_context = context;
			_mapper = mapper;
		}

		public async Task<ActionResult<MovEstoqueDTOe>> MovEstoque(MovEstoqueDTOe movestoque)
		{
			try
			{
                // The product must exist before anything is opened or written; a missing product
                // fails here, outside the transaction.
                if (!await _context.Produtos.AnyAsync(e => e.Id == movestoque.ProdutoId))
                {
                    var ex = new Exception("Erro ao tentar movimentar o estoque: Produto não encontrado!");
                    throw new EstoqueException("Erro", ex);
                }

                // Looked up by product only, not by storage place, so a product keeps a single
                // balance row whatever place later movements name.
                var existeRegistro = await _context.Estoque
                                        .FirstOrDefaultAsync(e => e.ProdutoId == movestoque.ProdutoId);

                // Inicia a transação
                using (var transaction = _context.Database.BeginTransaction())
                {
                    // Every save inside this block shares one transaction, so a failure at any
                    // step rolls back the balance change as well as the movement.
                    try
                    { 
                        //Verifica o se existe algum registro na tabela de estoque para o produto na movimentação só nescessita fazer isso uma vez
                        if (existeRegistro == null)
                        {
                            // Caso não exista, criar um novo registro

                            var novoEstoque = new Estoque
                            {
                                Id = Guid.NewGuid(),
                                Numero = _context.Estoque.Max(e => (int?)e.Numero) + 1 ?? 1,
                                ProdutoId = movestoque.ProdutoId,
                                LocalEstoqueId = movestoque.LocalEstoqueId,
                                SaldoInicial = 0.00m, 
                                SaldoAtual = movestoque.TipoOperacao == GarteVex.Domain.Models.Enums.TipoOperacao.eSaida ? -movestoque.Quantidade : movestoque.Quantidade

                            };

                            _context.Estoque.Add(novoEstoque);
                            // A new row starts with the movement quantity as its balance, negative
                            // for a Saida: a first Saida of 5 gives a balance of -5.
                            await _context.SaveChangesAsync();

                        }
                        else
                        {
                            // Caso exista, atualizar o saldo de acordo com o tipo de operação
                            var estoque = await _context.Estoque
                                                        .FirstOrDefaultAsync(e => e.ProdutoId == movestoque.ProdutoId);
                            // Re-reads the same row found before the transaction; the null check
                            // only guards against it having been removed in between.
                            if (estoque != null)
                            {
                                // Only Entrada and Saida change the balance; any other operation
                                // type leaves it as is but still records a movement below.
                                if (movestoque.TipoOperacao == GarteVex.Domain.Models.Enums.TipoOperacao.eEntrada)
                                {
                                    // Adiciona quantidade ao saldo
                                    estoque.SaldoAtual += movestoque.Quantidade;
                                }
                                else if (movestoque.TipoOperacao == GarteVex.Domain.Models.Enums.TipoOperacao.eSaida)
                                {
                                    // Subtrai quantidade do saldo
                                    estoque.SaldoAtual -= movestoque.Quantidade;
                                    
                                }

                                // Atualizar o estoque no contexto e salvar
                                _context.Entry(estoque).State = EntityState.Modified;
                                await _context.SaveChangesAsync();
                                
                            }
                        }

                        // Without a place the movement takes the place of the product's existing
                        // row; a product with no row has failed above on the empty place.
                        if (movestoque.LocalEstoqueId == Guid.Empty)
                            movestoque.LocalEstoqueId = existeRegistro.LocalEstoqueId;

                        // The place is checked only after the balance was saved, so an unknown
                        // place id relies on the rollback to undo that save.
                        var localEstoqueValido = await _context.LocalEstoque.FirstOrDefaultAsync(l => l.Id == movestoque.LocalEstoqueId);

                        if (localEstoqueValido == null)
                        {
                            var ex = new Exception("O Id do Local informado não existe!");
                            throw new EstoqueException("Erro", ex);
                        }


                        // Numero is the current highest plus one, or 1 on an empty table: highest
                        // 41 gives 42. Two concurrent requests can read the same maximum.
                        var movEstoque = new MovEstoque()
                        {
                            Id = Guid.NewGuid(),
                            Numero = _context.MovEstoque.Max(e => (int?)e.Numero) + 1 ?? 1,
                            ProdutoId = movestoque.ProdutoId,
                            LocalEstoqueId = movestoque.LocalEstoqueId,
                            Quantidade = movestoque.Quantidade,
                            TipoMov = movestoque.TipoMov,
                            Documento = ""
                        };

                        _context.MovEstoque.Add(movEstoque);
                        await _context.SaveChangesAsync();
                        // Confirma a transação
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Desfaz a transação em caso de erro
                        transaction.Rollback();
                        // Lança uma exceção ou trate o erro conforme necessário
                        throw new Exception("Erro interno ao processar a transação.", ex.InnerException ?? ex);
                    }
                }

                // Returns the incoming DTO, possibly with LocalEstoqueId filled in from the
                // existing row; generated ids and numbers are not returned.
                return movestoque;
            }
			catch (System.Exception ex)
			{
				// The inner exception, or the caught one when it has none, is kept as the cause.
				throw new Exception("Erro interno ao processar a requisição: ", ex.InnerException ?? ex);
			}
		}
	}
}
