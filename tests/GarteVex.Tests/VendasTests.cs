/*
 * Integration tests for the sales endpoints under /api/Vendas. NovaVenda prepares each case: it
 * logs in as admin and opens a Caixa for that user. It then replaces the sale Movimento
 * configuration with one holding CFOPs 5102 and 6102, and creates an open sale for a client whose
 * address lies in a UF with code 15. Stock for items comes from Estocado through the
 * ProdutosEstoqueTests helpers, and payments come from Pagamento, which seeds the financial
 * records straight into EFContext. Each test checks the HTTP answers and the rows left in the
 * database, including rows that must not be kept when a step fails.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Enums;
using GarteVex.Domain.Models.Financeiro;
using GarteVex.Domain.Models.Fiscal;
using GarteVex.Domain.Models.Geral;
using static GarteVex.Tests.ProdutosEstoqueTests;

namespace GarteVex.Tests;

[Collection("api")]
public class VendasTests
{
    private readonly ApiFactory _factory;

    public VendasTests(ApiFactory factory) => _factory = factory;

    /// <summary>
    /// Runs the action in its own DI scope, so each call sees a fresh EFContext.
    /// </summary>
    private async Task<T> NoBanco<T>(Func<EFContext, Task<T>> acao)
    {
        using var scope = _factory.Services.CreateScope();
        return await acao(scope.ServiceProvider.GetRequiredService<EFContext>());
    }

    // The sales Movimento with CFOP 5102 inside the state and 6102 outside; CFOP has no route.
    private async Task Movimento(HttpClient client, Guid empresaId)
    {
        // EF Core fills in the keys of both CFOPs when they are saved, so dentro.Id and fora.Id
        // can be sent in the post below.
        var (dentro, fora) = (new CFOP { Codigo = 5102 }, new CFOP { Codigo = 6102 });
        await NoBanco(c =>
        {
            // Earlier sale configurations are removed first, so the one posted below is the only
            // eVenda Movimento that sale creation can find.
            c.Movimentos.RemoveRange(c.Movimentos.Where(m => m.TipoMovimento == TipoMovimento.eVenda));
            c.CFOP.AddRange(dentro, fora);
            return c.SaveChangesAsync();
        });
        await Id(await client.PostAsJsonAsync("/api/Movimentos", new { empresaId, nome = "Venda", tipoMovimento = 1, cfopDentroId = dentro.Id, cfopForaId = fora.Id }));
    }

    /// <summary>
    /// With tipoEndereco null the client is left without any address. Otherwise a UF with the given
    /// ibge code, a city with ibge times 100000 (15 gives 1500000) and an address of that type are
    /// created.
    /// </summary>
    private static async Task<Guid> Cliente(HttpClient client, int ibge, int? tipoEndereco = 0)
    {
        var pessoaId = await Id(await client.PostAsJsonAsync("/api/Clientes", new { nome = "Joao Silva" }));
        if (tipoEndereco == null) return pessoaId;
        // The UF's ibge code decides the CFOP: the tests below expect 15 to count as inside the
        // state and 13 as outside.
        var ufId = await Id(await client.PostAsJsonAsync("/api/UF", new { nome = "UF", sigla = "UF", ibge }));
        var cidadeId = await Id(await client.PostAsJsonAsync("/api/Cidades", new { nome = "Cidade", ibge = ibge * 100000, ufId }));
        await Id(await client.PutAsJsonAsync("/api/Clientes/Endereco", new { pessoaId, tipoEndereco, logradouro = "Rua B", cidadeId }));
        return pessoaId;
    }

    private static Task<HttpResponseMessage> Criar(HttpClient client, Guid empresaId, Guid clienteId) =>
        client.PostAsJsonAsync("/api/Vendas", new { empresaId, clienteId });

    /// <summary>
    /// Unlike the RegistrosTests helper, this one throws on a non-success status before parsing.
    /// </summary>
    private static async Task<JsonElement> Json(HttpResponseMessage resposta) =>
        JsonDocument.Parse(await resposta.EnsureSuccessStatusCode().Content.ReadAsStringAsync()).RootElement;

    private async Task<(HttpClient client, Guid empresa, Guid caixa, JsonElement venda)> NovaVenda()
    {
        var (client, user) = await _factory.Entrar("admin");
        var empresa = await Empresa(_factory);
        // Opens the Caixa for the logged-in user, which sale creation requires.
        var caixa = await Id(await client.PostAsJsonAsync("/api/Caixa", new { usuarioId = user.Id, empresaId = empresa }));
        await Movimento(client, empresa);
        return (client, empresa, caixa, await Json(await Criar(client, empresa, await Cliente(client, 15))));
    }

    /// <summary>
    /// Stocks a new product at a new place: entrada units are moved in, then saida units are moved
    /// out when positive. The balance is entrada minus saida, e.g. 2 and 2 give zero.
    /// </summary>
    private async Task<Guid> Estocado(HttpClient client, decimal entrada, decimal saida = 0)
    {
        var (produto, local) = (await Produto(client), await Local(_factory, client));
        await Mover(client, produto, local, entrada, 0);
        if (saida > 0) await Mover(client, produto, local, saida, 1);
        return produto;
    }

    /// <summary>
    /// Each unit costs 9.90 with a 0.40 discount, so its final price is 9.50; two units give
    /// totalProdutos 19.80 and totalFinal 19.00.
    /// </summary>
    private static Task<HttpResponseMessage> Inserir(HttpClient client, Guid venda, Guid produtoId, decimal quantidade) =>
        client.PostAsJsonAsync($"/api/Vendas/inserir-produto?vendaid={venda}", new { produtoId, uCom = "UN", ean = "7890000000017", quantidade, precoVenda = 9.90m, desconto = 0.40m });

    /// <summary>
    /// Reads the body whatever the status, since refusals answer with a plain message.
    /// </summary>
    private static async Task<string> Texto(Task<HttpResponseMessage> resposta) => await (await resposta).Content.ReadAsStringAsync();

    [Fact]
    public async Task CriarVenda_NumbersAfterTheLast_CfopDentroForUF15_ForaOtherwise()
    {
        var (client, empresa, _, dentro) = await NovaVenda();
        var fora = await Json(await Criar(client, empresa, await Cliente(client, 13)));

        Assert.Equal(5102, dentro.GetProperty("cfop").GetInt32());
        Assert.Equal(6102, fora.GetProperty("cfop").GetInt32());
        // Sales are numbered after the last one, so the second sale's numPreVda is the first's
        // plus one.
        Assert.Equal(dentro.GetProperty("numPreVda").GetInt64() + 1, fora.GetProperty("numPreVda").GetInt64());
        Assert.Equal((int)EstadoTransacao.Aberta, fora.GetProperty("status").GetInt32());
    }

    [Fact]
    public async Task CriarVenda_AnswersEachRefusal()
    {
        var (client, empresa, _, _) = await NovaVenda();
        // The test expects this second admin login to have no open Caixa.
        var (semCaixa, _) = await _factory.Entrar("admin");
        var cliente = await Cliente(client, 15);

        Assert.Equal("Usuário não autenticado!", await Texto(Criar(_factory.CreateClient(), empresa, cliente)));
        Assert.Equal("O Usuario não tem um caixa aberto!", await Texto(Criar(semCaixa, empresa, cliente)));
        Assert.Equal("Id do Cliente inválido!", await Texto(Criar(client, empresa, Guid.NewGuid())));
        // tipoEndereco null gives a client with no address, and type 3 gives one the test expects
        // to lack a main address.
        Assert.Equal("Endereco do cliente não cadastrado!", await Texto(Criar(client, empresa, await Cliente(client, 15, null))));
        Assert.Equal("Não foi encontrado um Endereço Principal!", await Texto(Criar(client, empresa, await Cliente(client, 15, 3))));
        // Deleting the sale Movimentos makes the last refusal reachable; it runs last because the
        // earlier cases need the configuration.
        await NoBanco(c => c.Movimentos.Where(m => m.TipoMovimento == TipoMovimento.eVenda).ExecuteDeleteAsync());
        Assert.Equal("Não há configuração de Movimento cadastrada para venda", await Texto(Criar(client, empresa, cliente)));
    }

    [Fact]
    public async Task InserirProduto_StoresTheItem_RecordsTheMovementAtTheDefaultPlace_UpdatesTheSale()
    {
        var (client, _, _, venda) = await NovaVenda();
        var id = venda.GetProperty("id").GetGuid();
        var produto = await Estocado(client, 10);

        var item = await Json(await Inserir(client, id, produto, 2));

        Assert.Equal(9.50m, item.GetProperty("precoFinal").GetDecimal());
        var salva = await Json(await client.GetAsync($"/api/Vendas?id={id}"));
        Assert.Equal((19.80m, 0.40m, 19.00m), (salva.GetProperty("totalProdutos").GetDecimal(), salva.GetProperty("desconto").GetDecimal(), salva.GetProperty("totalFinal").GetDecimal()));
        // The sale records one eVenda movement of 2 units at the default place, leaving a balance
        // of 10 − 2 = 8.
        Assert.Equal(1, await NoBanco(c => c.MovEstoque.CountAsync(m => m.ProdutoId == produto && m.TipoMov == TipoMovimento.eVenda && m.Quantidade == 2 && m.LocalEstoque!.Padrao == true)));
        Assert.Equal(8, await NoBanco(c => c.Estoque.Where(e => e.ProdutoId == produto).Select(e => e.SaldoAtual).SingleAsync()));
        // Asking for 9 units against the remaining 8 is refused, with both numbers in the message.
        Assert.Contains("A quantidade informada: 9 é maior do que o estoque: 8", await Texto(Inserir(client, id, produto, 9)));
    }

    [Fact]
    public async Task InserirProduto_RefusesNoStock_ZeroStock_AndMoreThanTheStock()
    {
        var (client, _, _, venda) = await NovaVenda();
        var id = venda.GetProperty("id").GetGuid();

        Assert.Equal("Este item não tem estoque!", await Texto(Inserir(client, id, await Produto(client), 1)));
        // Estocado(2, 2) leaves a zero balance, which gets a different refusal from a product that
        // was never stocked.
        Assert.Equal("Este item Está com estoque zerado!", await Texto(Inserir(client, id, await Estocado(client, 2, 2), 1)));
        Assert.Contains("A quantidade informada: 5 é maior do que o estoque: 1", await Texto(Inserir(client, id, await Estocado(client, 1), 5)));
        // With no default place the stock is not moved, and the item is not kept either.
        var semLocal = await Estocado(client, 3);
        // Clears the default flag on every place, so no default place exists for the movement.
        await NoBanco(c => c.LocalEstoque.ExecuteUpdateAsync(s => s.SetProperty(l => l.Padrao, false)));
        Assert.Equal(HttpStatusCode.InternalServerError, (await Inserir(client, id, semLocal, 1)).StatusCode);
        Assert.Equal(0, await NoBanco(c => c.ItensVenda.CountAsync(i => i.VendaId == id)));
    }

    private async Task<object[]> Pagamento(Guid empresa, Guid caixaId)
    {
        var conta = new Conta { Nome = "Caixa", EmpresaId = empresa, Agencia = "", DigitoAgencia = "", NumConta = "", DigitoConta = "" };
        var condicao = new Condicao { Nome = "À vista", Forma = new Forma { Nome = "Dinheiro", tPag = "01" }, Dinheiro = true };
        var historico = new Historico { Nome = "Venda", ContaEnt = conta, ContaSai = conta };
        await NoBanco(c => { c.Add(condicao); c.Add(historico); return c.SaveChangesAsync(); });
        // Builds one payment of 19.00, matching the sale's total for two units; vencimento is
        // day/month/year text stored as 20 December 2026.
        return [new { caixaId, historicoId = historico.Id, condicaoId = condicao.Id, valor = 19.00m, parcela = 1, vencimento = "20/12/2026", documento = "DIN" }];
    }

    [Fact]
    public async Task FinalizarVenda_RecordsThePaymentsAgainstTheSale_AndRefusesNoPaymentsOrAFullDiscount()
    {
        var (client, empresa, caixa, venda) = await NovaVenda();
        var id = venda.GetProperty("id").GetGuid();
        await Inserir(client, id, await Estocado(client, 5), 2);
        var pagamentos = await Pagamento(empresa, caixa);

        Assert.Equal("Dados de pagamento inválidos!", await Texto(client.PostAsJsonAsync($"/api/Vendas/finalizar-venda?vendaid={id}&Desconto=0", Array.Empty<object>())));
        // A discount of 19 against a 19.00 total is refused, so a discount equal to the total
        // counts as too large. Neither refusal leaves a CaixaMov.
        Assert.Equal("O Desconto informado está maior do que o Total da Venda!", await Texto(client.PostAsJsonAsync($"/api/Vendas/finalizar-venda?vendaid={id}&Desconto=19", pagamentos)));
        Assert.Equal(0, await NoBanco(c => c.CaixaMov.CountAsync(m => m.VendaId == id)));

        // With Desconto=1 the sale finalizes and answers its own id; the payment is stored as one
        // CaixaMov linked to the sale, the company and the Caixa.
        Assert.Equal(id, (await Json(await client.PostAsJsonAsync($"/api/Vendas/finalizar-venda?vendaid={id}&Desconto=1", pagamentos))).GetProperty("id").GetGuid());

        var pago = await NoBanco(c => c.CaixaMov.SingleAsync(m => m.VendaId == id));
        Assert.Equal((empresa, caixa, 19.00m, new DateTime(2026, 12, 20)), (pago.EmpresaId, pago.CaixaId, pago.Valor, pago.Vencimento));

        // A sale that cannot be finalized (it has no items) keeps none of the payments.
        var vazia = (await Json(await Criar(client, empresa, await Cliente(client, 15)))).GetProperty("id").GetGuid();
        // Finalizing a sale with no items fails with 500, and the payments sent with it must not
        // be stored.
        Assert.Equal(HttpStatusCode.InternalServerError, (await client.PostAsJsonAsync($"/api/Vendas/finalizar-venda?vendaid={vazia}&Desconto=0", pagamentos)).StatusCode);
        Assert.Equal(0, await NoBanco(c => c.CaixaMov.CountAsync(m => m.VendaId == vazia)));
    }

    [Fact]
    public async Task ListAndGet_AnswerTheSalesAsVendaDTO_WithTheStoredEntrega()
    {
        var (client, empresa, _, venda) = await NovaVenda();
        var id = venda.GetProperty("id").GetGuid();
        (await Criar(client, empresa, await Cliente(client, 15))).EnsureSuccessStatusCode();
        var entrega = new DateTimeOffset(2026, 12, 20, 15, 0, 0, TimeSpan.Zero);
        // Entrega is written straight into the database, then read back through the API and must
        // come back as the same instant.
        await NoBanco(c => c.Vendas.Where(v => v.Id == id).ExecuteUpdateAsync(s => s.SetProperty(v => v.Entrega, entrega)));

        Assert.Equal(entrega, (await Json(await client.GetAsync($"/api/Vendas?id={id}"))).GetProperty("entrega").GetDateTimeOffset());
        Assert.Contains(id.ToString(), await client.GetStringAsync("/api/Vendas/1/25"));
        Assert.Single((await Json(await client.GetAsync("/api/Vendas/2/1"))).GetProperty("vendas").EnumerateArray());
        Assert.Contains(id.ToString(), await client.GetStringAsync("/api/Vendas"));
        // An unknown id answers 404.
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/api/Vendas?id={Guid.NewGuid()}")).StatusCode);
    }
}
