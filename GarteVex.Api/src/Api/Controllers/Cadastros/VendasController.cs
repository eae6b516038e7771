/*
 * Exposes the HTTP endpoints for sales (vendas): paged and unpaged listing, creating a pre-sale
 * linked to the caller's open cash register (caixa), adding items, and finalizing a sale with its
 * payment records. A sale is handled in order. CriarVenda stores it with status Aberta and zero
 * totals. InserirProduto takes that sale Id, sends a stock exit through CoreEstoque, saves the
 * item and rewrites the sale totals from the sum of all its items. FinalizarVenda writes the
 * payments inside a database transaction and commits only if the stored TotalFinal matches the sum
 * of the items. All endpoints share one injected EFContext and one AutoMapper instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Api.Controllers.Core;
using GarteVex.Application.DTOs;
using GarteVex.Application.DTOs.Financeiro;
using GarteVex.Application.DTOs.Venda;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Enums;
using GarteVex.Domain.Models.Transacao;
using static ServiceStack.ListExtensions;

namespace GarteVex.Api.Controllers.Cadastros
{
    [Route("api/[controller]", Order = 1)]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Vendas-v1")]
    public class VendasController : ControllerBase
    {
        /// <summary>
        /// Database context used by every endpoint here; it tracks the entities that each
        /// SaveChangesAsync writes.
        /// </summary>
        protected EFContext _context { get; set; }
        private readonly IMapper _mapper;
        private readonly CoreEstoque _coreEstoque;
        private readonly SignInManager<Domain.Models.User> _signInManager;
        private readonly UserManager<Domain.Models.User> _userManager;

        public VendasController(EFContext context, IMapper mapper, CoreEstoque coreEstoque, SignInManager<Domain.Models.User> signInManager, UserManager<Domain.Models.User> userManager)
        {
            _context = context;
            _mapper = mapper;
            _coreEstoque = coreEstoque;
            _signInManager = signInManager;
            _userManager = userManager;
        }


        //Api para retornar uma lista de vendas paginadas. Não serão mais retornadas as vendas do dia apenas
        [HttpGet("{skip:int}/{take:int}")]
        public async Task<ActionResult<List<VendaDTO>>> Get(int skip = 1, int take = 25)
        {
            // Requests with take above 25 are refused before any query runs.
            if (take > 25) return BadRequest("Somente 25 Registros podem ser retornados a cada solicitãção.");

            // Counts every sale in the table, whatever skip and take are.
            int total = await _context.Vendas.AsNoTracking().CountAsync();
            // The page figures divide by a fixed 25, not by take; e.g. total 60 gives pages 3, and
            // skip 30 gives page 2.
            int pages = (int)Math.Ceiling((double)total / 25);
            int page = (int)Math.Ceiling((double)skip / 25);
            // Without an id, CarregarVendasAsync pages across the whole sales table.
            var vendas = await CarregarVendasAsync(null, skip, take);

            if (vendas == null)
            {
                return NotFound();
            }

            return Ok(new
            {
                total,
                page,
                pages,
                skip,
                take,
                vendas
            });
        }

        //Api para converter pedido em venda e/ou criar nova venda
        [HttpPost]
        public async Task<ActionResult<VendaDTOe>> CriarVenda(VendaDTOe venda)
        {
            if (venda is null)
                return BadRequest("Dados inválidos!");

            //Vendas estarão vinculadas a um Caixa, primeiro buscamos esse caixa que está aberto
            Domain.Models.Financeiro.Caixa caixa = new();
            if (User.Identity.IsAuthenticated)
            {
                var name = User.Identity.Name;
                var user = await _userManager.FindByEmailAsync(name);
                if (user != null)
                {
                    // An open register is one with no Fechamento. UsuarioId is compared with
                    // user.Id parsed as a Guid, so user.Id must be in GUID format or Guid.Parse
                    // throws.
                    caixa = await _context.Caixa.FirstOrDefaultAsync(c => c.UsuarioId == Guid.Parse(user.Id) && c.Fechamento == null);
                    if (caixa is null)
                    {
                        return BadRequest("O Usuario não tem um caixa aberto!");
                    }
                }
                else
                {
                    return BadRequest("O Usuario não tem um caixa aberto!");
                }
            }
            else
            {
                return BadRequest("Usuário não autenticado!");
            }

            // The mapped entity still needs its identity, keys, numbering and status, which the
            // lines after the client checks set.
            Domain.Models.Transacao.Venda novaVenda = _mapper.Map<Domain.Models.Transacao.Venda>(venda);

            //Recuperando o cliente com seus endereços
            Endereco endereco = new();
            // Loads the client with Endereco, Cidade and UF so the UF of the chosen address can be
            // read later for the CFOP choice.
            Domain.Models.Cadastros.Pessoa cliente = await _context.Pessoas.Include(e => e.Endereco).ThenInclude(c => c.Cidade).ThenInclude(u => u.UF).FirstOrDefaultAsync(p => p.Id == venda.ClienteId);
            if (cliente is null)
            {
                return BadRequest("Id do Cliente inválido!");
            }

            if (cliente.Endereco.Count == 0)
            {
                return BadRequest("Endereco do cliente não cadastrado!");
            }

            // Takes the first address marked ePrincipal; a client whose addresses are all of other
            // types is rejected below.
            endereco = cliente.Endereco.FirstOrDefault(e => e.TipoEndereco == TipoEndereco.ePrincipal);

            if (endereco is null)
            {
                return BadRequest("Não foi encontrado um Endereço Principal!");
            }

            //Vamos gerar a venda
            novaVenda.Id = Guid.NewGuid();
            novaVenda.PessoaId = cliente.Id;
            novaVenda.CaixaId = caixa.Id;
            novaVenda.Emissao = DateTimeOffset.UtcNow;
            novaVenda.Status = EstadoTransacao.Aberta;
            // The next pre-sale number is the highest NumPreVda plus one; the nullable cast makes
            // Max return null on an empty table, which falls back to 1 (e.g. max 41 gives 42).
            novaVenda.NumPreVda = _context.Vendas.Max(v => (int?)v.NumPreVda + 1) ?? 1;
            // NumVda and the totals start at zero; InserirProduto later fills the totals from the
            // items.
            novaVenda.NumVda = 0;
            novaVenda.TotalProdutos = 0;
            novaVenda.TipoMovimento = TipoMovimento.eVenda;

            //vamos cadastrar o cfop na venda
            if (novaVenda.TipoMovimento == TipoMovimento.eVenda)
            {
                // Uses the first Movimento configured for eVenda, with both CFOP navigations
                // loaded so either code can be read.
                var movimento = await _context.Movimentos.Include(c => c.CFOPDentro).Include(c => c.CFOPFora).FirstOrDefaultAsync(m => m.TipoMovimento == TipoMovimento.eVenda);
                if (movimento is null)
                {
                    return BadRequest("Não há configuração de Movimento cadastrada para venda");
                }

                // When the IBGE code of the principal address's UF equals 15 the sale gets
                // CFOPDentro, otherwise CFOPFora.
                if (endereco.Cidade.UF.IBGE == 15)
                {
                    novaVenda.CFOP = movimento.CFOPDentro.Codigo;
                }
                else
                {
                    novaVenda.CFOP = movimento.CFOPFora.Codigo;
                }
            }

            novaVenda.indFinal = 1; //Venda irá sempre como cosumidor final devido ao pré venda não ser para empresas
            novaVenda.indPres = 1; //Venda será sempre presencial
            novaVenda.TipoFrete = 9; //Venda será sempre sem frete por serem compras no auto atendimento

            _context.Vendas.Add(novaVenda);

            // Saves the sale before it is read back, so the returned DTO reflects the stored
            // record.
            await _context.SaveChangesAsync();

            // FindAsync returns the entity the context is already tracking under this key.
            var vendaSalva = await _context.Vendas.FindAsync(novaVenda.Id);
            var returnVenda = _mapper.Map<VendaDTO>(vendaSalva);
            return StatusCode(StatusCodes.Status200OK, returnVenda);
        }

        //Api para adicionar produto a uma venda existente(pré venda)
        [HttpPost("inserir-produto")]
        public async Task<ActionResult<VendaItemDTOe>> InserirProduto(Guid vendaid, VendaItemDTOe vdaitem)
        {
            try
            {

                // Checks run in this order: an empty Id, then a missing sale, then a null item
                // body.
                if (vendaid == Guid.Empty)
                {
                    return BadRequest("É necessário informar o Id de uma venda!");
                }

                var venda = await _context.Vendas.FirstOrDefaultAsync(v => v.Id == vendaid);

                if (venda is null)
                {
                    return NotFound("Venda não encontrada.");
                }

                if (vdaitem == null)
                {
                    return BadRequest("Dados inválidos!");
                }

                //primeiro vamos localizar o registro em estoque, se não encontrar não teremos o que vender
                decimal qtdestoque = 0;
                // Uses the first Estoque row found for the product; its SaldoAtual is the only
                // limit on the quantity.
                var estoque = await _context.Estoque.FirstOrDefaultAsync(v => v.ProdutoId == vdaitem.ProdutoId);

                if (estoque is null)
                {
                    return BadRequest("Este item não tem estoque!");
                }
                else
                {
                    if (estoque.SaldoAtual <= 0)
                    {
                        return BadRequest("Este item Está com estoque zerado!");
                    }
                }

                VendaItem newVdaItem;

                qtdestoque = estoque.SaldoAtual;
                // A quantity equal to the balance is allowed; only a larger one is refused.
                if (vdaitem.Quantidade > qtdestoque)
                {
                    return BadRequest("A quantidade informada: " + vdaitem.Quantidade + " é maior do que o estoque: " + qtdestoque + " !");
                }

                newVdaItem = _mapper.Map<VendaItem>(vdaitem);

                newVdaItem.VendaId = vendaid;
                newVdaItem.Id = Guid.NewGuid();
                // The item always gets CFOP 5102 and modBc 0, whatever CFOP the sale itself
                // received in CriarVenda.
                newVdaItem.CFOP = 5102;
                newVdaItem.modBc = 0;
                newVdaItem.Quantidade = vdaitem.Quantidade;
                // Discount and surcharge are per unit. E.g. PrecoVenda 10, Desconto 1, Acrescimo
                // 0.5 and Quantidade 2 give PrecoFinal 9.5, TotalBruto 20 and TotalLiquido 19.
                newVdaItem.PrecoFinal = vdaitem.PrecoVenda - vdaitem.Desconto + vdaitem.Acrescimo;
                newVdaItem.TotalBruto = vdaitem.PrecoVenda * newVdaItem.Quantidade;
                newVdaItem.TotalLiquido = newVdaItem.PrecoFinal * newVdaItem.Quantidade;


                //agora precisamos dar baixa no estoque se houver item em estoque
                MovEstoqueDTOe movestoque = new();

                // With no location in the request, the stock exit goes to the location flagged
                // Padrao. If none exists, local is null, reading local.Id throws and the catch
                // answers 500.
                if (vdaitem.LocalEstoqueId == null)
                {
                    var local = await _context.LocalEstoque.FirstOrDefaultAsync(l => l.Padrao == true);
                    movestoque.LocalEstoqueId = local.Id;
                }
                else
                {
                    movestoque.LocalEstoqueId = vdaitem.LocalEstoqueId.Value;
                }

                movestoque.ProdutoId = vdaitem.ProdutoId;
                movestoque.Quantidade = vdaitem.Quantidade;
                movestoque.TipoMov = TipoMovimento.eVenda;
                movestoque.TipoOperacao = TipoOperacao.eSaida;

                // The stock exit is sent before the item is written. The item add and its save
                // come afterwards, so a throw in between leaves the exit without an item.
                var newMovEstoque = await _coreEstoque.MovEstoque(movestoque);

                // O item só é gravado depois da baixa no estoque
                _context.ItensVenda.Add(newVdaItem);
                await _context.SaveChangesAsync();



                //agora precisamos atualizar os totais da venda
                var totais = await _context.ItensVenda.Where(p => p.VendaId == vendaid).GroupBy(p => p.VendaId).Select(g => new { VendaId = g.Key, Quantidade = g.Sum(i => i.Quantidade), TotalBruto = g.Sum(i => i.TotalBruto), TotalLiquido = g.Sum(i => i.TotalLiquido), PrecoCusto = g.Sum(i => i.PrecoCusto), Desconto = g.Sum(i => i.Desconto), Acrescimo = g.Sum(i => i.Acrescimo), Comissao = g.Sum(i => i.Comissao) }).ToListAsync();

                var v = await _context.Vendas.FirstOrDefaultAsync(v => v.Id == newVdaItem.VendaId);
                if (v != null)
                {
                    // Gross totals go to TotalProdutos and net totals to TotalFinal; e.g. items
                    // with net 19 and 30 leave TotalFinal at 49. FinalizarVenda later compares
                    // that value with the item sum.
                    v.TotalProdutos = totais[0].TotalBruto;
                    v.Desconto = totais[0].Desconto;
                    v.TotalFinal = totais[0].TotalLiquido;
                    v.Comissao = totais[0].Comissao;
                    // Marking the entry Modified makes the save write every column of the sale,
                    // not only the totals changed here.
                    _context.Entry(v).State = EntityState.Modified;
                    await _context.SaveChangesAsync();
                }




                var itemSalvo = await _context.ItensVenda.FindAsync(newVdaItem.Id);
                var returnVendaItem = _mapper.Map<VendaItemDTOs>(itemSalvo);
                return StatusCode(StatusCodes.Status200OK, returnVendaItem);

            }
            catch (Exception ex)
            {
                // Any exception in the steps above, including from the stock movement or the
                // saves, is returned as a 500 carrying only the exception message.
                return StatusCode(StatusCodes.Status500InternalServerError, ex.Message);
            }

        }
        //Api para retornar uma venda pelo id ou se não for informado retorna todas vendas
        [HttpGet]
        public async Task<ActionResult<VendaDTO>> Get(Guid? id = null)
        {

            // With an id, returns one sale or 404; without one, returns every sale unpaged, unlike
            // the paged Get.
            IQueryable<Domain.Models.Transacao.Venda> vendas = _context.Vendas;

            if (id.HasValue)
            {
                var venda = await vendas.FirstOrDefaultAsync(c => c.Id == id);

                if (venda is null)
                {
                    return NotFound("Venda não encontrada.");
                }

                var retornavendaid = _mapper.Map<VendaDTO>(venda);
                return Ok(retornavendaid);
            }

            var todasvendas = await vendas.ToListAsync();
            var retornatodasvendas = _mapper.Map<List<VendaDTO>>(todasvendas);
            return Ok(retornatodasvendas);
        }

        /// <summary>
        /// skip is 1-based. Math.Max(skip - 1, 0) turns it into a row offset, so skip 1 and skip 0
        /// both start at the first row, and skip 26 starts at the 26th.
        /// </summary>
        private async Task<List<VendaDTO>> CarregarVendasAsync(Guid? id = null, int skip = 1, int take = 25)
        {
            IQueryable<Domain.Models.Transacao.Venda> vendas = _context.Vendas.AsNoTracking();

            if (id.HasValue)
            {
                vendas = vendas.Where(c => c.Id == id);
            }

            // The projection fills only Id on each DTO before the list is mapped again.
            var vendasPaginadas = await vendas.Skip(Math.Max(skip - 1, 0)).Take(take).Select(c => new VendaDTO { Id = c.Id }).ToListAsync();

            return _mapper.Map<List<VendaDTO>>(vendasPaginadas);
        }

        //Api para finalizar a venda atual ou venda em pre venda a qual que está/estava no caixa/monitor
        [HttpPost("finalizar-venda")]
        public async Task<ActionResult<VendaItemDTOe>> FinalizarVenda(Guid vendaid, decimal Desconto, [FromBody] List<CaixaMovDTOe> pagamentos)
        {

            try
            {
                if (vendaid == Guid.Empty)
                {
                    return BadRequest("É necessário informar o Id de uma venda!");
                }
                var venda = await _context.Vendas.FirstOrDefaultAsync(v => v.Id == vendaid);

                if (venda is null)
                {
                    return NotFound("Venda não encontrada.");
                }

                // An empty payment list is refused; the list comes from the request body.
                if (pagamentos.Count == 0)
                {
                    return BadRequest("Dados de pagamento inválidos!");
                }

                // A positive discount equal to or above TotalFinal is refused; e.g. with
                // TotalFinal 49, a discount of 49 fails and 48.99 passes. Zero or negative values
                // skip this check.
                if ((Desconto > 0) && (Desconto >= venda.TotalFinal))
                {
                    return BadRequest("O Desconto informado está maior do que o Total da Venda!");
                }

                // Os pagamentos só ficam gravados se a venda for finalizada
                using var transacao = await _context.Database.BeginTransactionAsync();

                // Each payment becomes one CaixaMov with status Aberta. It takes VendaId and
                // EmpresaId from the stored sale and the register, condition, history, value,
                // installment, due date and document from the request.
                foreach (var item in pagamentos)
                {
                    CaixaMov caixamov = new()
                    {
                        VendaId = venda.Id,
                        EmpresaId = venda.EmpresaId,
                        CaixaId = item.CaixaId,
                        CondicaoId = item.CondicaoId,
                        HistoricoId = item.HistoricoId,
                        Valor = item.Valor,
                        Parcela = item.Parcela,
                        Vencimento = item.Vencimento,
                        Status = EstadoTransacao.Aberta,
                        Documento = item.Documento

                    };
                    _context.CaixaMov.Add(caixamov);
                }
                // This save runs inside the transaction, so the payment rows stay uncommitted
                // until CommitAsync.
                await _context.SaveChangesAsync();

                //somatório dos pagamentos da venda
                var totais = await _context.CaixaMov.Where(p => p.VendaId == venda.Id).GroupBy(p => p.VendaId).Select(g => new { VendaId = g.Key, Valor = g.Sum(i => i.Valor) }).ToListAsync();

                //somatório dos itens da venda
                var totaisItens = await _context.ItensVenda.Where(p => p.VendaId == venda.Id).GroupBy(p => p.VendaId).Select(g => new { VendaId = g.Key, Quantidade = g.Sum(i => i.Quantidade), TotalBruto = g.Sum(i => i.TotalBruto), TotalLiquido = g.Sum(i => i.TotalLiquido), PrecoCusto = g.Sum(i => i.PrecoCusto), Desconto = g.Sum(i => i.Desconto), Acrescimo = g.Sum(i => i.Acrescimo), Comissao = g.Sum(i => i.Comissao) }).ToListAsync();

                // Returning here leaves the transaction uncommitted; the using declaration
                // disposes it, which rolls back the payments just saved.
                if (venda.TotalFinal != totaisItens[0].TotalLiquido)
                {
                    return NotFound("O Total da venda difere do somatório dos itens.");
                }

                // Commit happens only after the item-sum check passes.
                await transacao.CommitAsync();
                var salvavenda = await _context.Vendas.FindAsync(venda.Id);
                var returnVenda = _mapper.Map<VendaDTO>(salvavenda);
                return StatusCode(StatusCodes.Status200OK, returnVenda);

            }
            catch (Exception ex)
            {
                // Because the using declaration disposes the uncommitted transaction, any
                // exception here also rolls back the inserted payments before the 500 is returned.
                return StatusCode(StatusCodes.Status500InternalServerError, ex.Message);
            }

        }
    }
}
