/*
 * Integration tests that drive the financial HTTP routes through a client from the shared
 * ApiFactory: payment conditions, accounts, histories, movement types, the cash register and its
 * movements. No route creates companies, users or CFOPs, so Gravar writes those straight to the
 * database. Everything else goes through Enviar, which asserts the status code before it returns
 * the body as JSON. The helpers chain together: Condicao posts a Forma and then a condition that
 * points to it, Historico creates a company and two accounts, and Caixa builds a cash-register
 * body around a newly stored user and company. All the tests share one database, so they filter by
 * the ids they created rather than counting rows.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.DependencyInjection;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models;
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Fiscal;

namespace GarteVex.Tests;

/// <summary>
/// In the "api" collection, xUnit runs this class's tests one after another with the other classes
/// in that collection, not in parallel with them.
/// </summary>
[Collection("api")]
public class FinanceiroTests
{
    private readonly ApiFactory _factory;
    private readonly HttpClient _client;
    /// <summary>
    /// Static, so every test in the class gets the same random id during a run. Nothing stores it,
    /// so routes are expected not to find it.
    /// </summary>
    private static readonly string Desconhecido = Guid.NewGuid().ToString();

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets a fresh client over the same
    /// shared factory.
    /// </summary>
    public FinanceiroTests(ApiFactory factory) => (_factory, _client) = (factory, factory.CreateClient());

    // No route of this issue makes a company, a user or a CFOP: they are stored here.
    private async Task<T> Gravar<T>(T item) where T : class
    {
        // The scope is disposed when the method returns, so the resolved EFContext or UserManager
        // lives only for this one write.
        using var scope = _factory.Services.CreateScope();
        // Users go through Identity's UserManager so that Identity fills in its own fields. The
        // test fails at once if creation does not succeed.
        if (item is User user)
            Assert.True((await scope.ServiceProvider.GetRequiredService<UserManager<User>>().CreateAsync(user)).Succeeded);
        else
        {
            var context = scope.ServiceProvider.GetRequiredService<EFContext>();
            context.Add(item);
            await context.SaveChangesAsync();
        }
        // Returns the same instance that was saved, so callers can read the key that the save
        // filled in.
        return item;
    }

    /// <summary>
    /// The name and CNPJ given here are the ones the account test later expects the account route
    /// to report.
    /// </summary>
    private async Task<Guid> Empresa() =>
        (await Gravar(new Empresa { ConnectionString = "", Pessoa = new Pessoa { Nome = "Loja Teste", CPFCNPJ = "12.345.678/0001-90" } })).Id;

    private async Task<JsonNode> Enviar(HttpMethod metodo, string url, object? corpo, HttpStatusCode esperado)
    {
        // A null body sends a request with no content, which is what the GET and DELETE calls use.
        var resposta = await _client.SendAsync(new HttpRequestMessage(metodo, url) { Content = corpo is null ? null : JsonContent.Create(corpo) });
        Assert.Equal(esperado, resposta.StatusCode);
        var texto = await resposta.Content.ReadAsStringAsync();
        // Bodies that start with { or [ are parsed as JSON. Any other text, such as the empty body
        // of a 204, is wrapped as a JSON string value, so callers always receive a node.
        return texto.StartsWith('{') || texto.StartsWith('[') ? JsonNode.Parse(texto)! : JsonValue.Create(texto)!;
    }

    /// <summary>
    /// Defaults to 201 Created. The Formas and Bancos posts pass OK because those routes answer
    /// 200.
    /// </summary>
    private Task<JsonNode> Post(string url, object corpo, HttpStatusCode esperado = HttpStatusCode.Created) => Enviar(HttpMethod.Post, url, corpo, esperado);
    private Task<JsonNode> Get(string url, HttpStatusCode esperado = HttpStatusCode.OK) => Enviar(HttpMethod.Get, url, null, esperado);

    /// <summary>
    /// The inner Forma post runs first and its id goes into the condition body. The condition's
    /// answer carries the form's name under "forma".
    /// </summary>
    private async Task<JsonNode> Condicao() =>
        await Post("/api/Condicoes", new { nome = "A vista", formaId = (string)(await Post("/api/Formas", new { tPag = "01", nome = "Dinheiro" }, HttpStatusCode.OK))["id"]!, dinheiro = true });

    /// <summary>
    /// contaBancaria is true only when a bank id is given. For example, Conta(empresa, "Caixa")
    /// sends contaBancaria false and bancoid null.
    /// </summary>
    private async Task<string> Conta(Guid empresa, string nome, string? banco = null) =>
        (string)(await Post("/api/Contas", new { nome, empresaId = empresa, contaBancaria = banco != null, bancoid = banco, agencia = "1234", digitoAgencia = "5", numConta = "98765", digitoConta = "0" }))["id"]!;

    /// <summary>
    /// Each call creates a new company and two new accounts, so the entry account and the exit
    /// account of a history always differ.
    /// </summary>
    private async Task<string> Historico(bool trocoInicial)
    {
        var empresa = await Empresa();
        return (string)(await Post("/api/Historicos", new { nome = "Troco", tipo = 1, contaEntId = await Conta(empresa, "Caixa"), contaSaiId = await Conta(empresa, "Banco"), trocoInicial }))["id"]!;
    }

    /// <summary>
    /// Only builds the request body and does not post it. The user name gets a GUID suffix so that
    /// repeated calls never clash with Identity's duplicate user name check. Identity's string Id
    /// is parsed back into a Guid.
    /// </summary>
    private async Task<object> Caixa(string condicao, decimal saldoInicial) =>
        new { usuarioId = Guid.Parse((await Gravar(new User { UserName = "caixa" + Guid.NewGuid().ToString("N") })).Id), empresaId = await Empresa(), condicaoId = condicao, saldoInicial };

    [Fact]
    public async Task Condicoes_PostAnswersFormName_GetFilters_UnknownIs404()
    {
        var condicao = await Condicao();
        var id = (string)condicao["id"]!;
        Assert.Equal("Dinheiro", (string)condicao["forma"]!);
        // A filtered GET still answers an array, so the test reads its first element.
        Assert.Equal("Dinheiro", (string)(await Get($"/api/Condicoes?condicaoid={id}"))[0]!["forma"]!);
        Assert.Contains(id, (await Get("/api/Condicoes")).ToJsonString());
        // The filter is also expected to answer 404 for an id that no row has.
        await Get($"/api/Condicoes?condicaoid={Desconhecido}", HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Contas_PostGetPutDelete_WithCompanyAndBank()
    {
        var empresa = await Empresa();
        // Bancos answers 200 rather than 201, so the expected status is passed in.
        var banco = (string)(await Post("/api/Bancos", new { codBan = "001", nome = "Banco do Brasil" }, HttpStatusCode.OK))["id"]!;
        var id = await Conta(empresa, "Conta BB", banco);
        // The PUT sends every field again, with the new name and shorter bank numbers.
        await Enviar(HttpMethod.Put, $"/api/Contas/{id}", new { nome = "Conta BB 2", empresaId = empresa, bancoid = banco, agencia = "1", digitoAgencia = "", numConta = "2", digitoConta = "" }, HttpStatusCode.OK);
        var conta = (await Get($"/api/Contas?contaid={id}"))[0]!;
        // The GET joins the company's name and CNPJ and the bank's name into the account's answer.
        Assert.Equal(("Conta BB 2", "Loja Teste", "12.345.678/0001-90", "Banco do Brasil"),
            ((string)conta["nome"]!, (string)conta["empresa"]!, (string)conta["cnpjEmpresa"]!, (string)conta["banco"]!));
        await Enviar(HttpMethod.Delete, $"/api/Contas/{id}", null, HttpStatusCode.NoContent);
    }

    [Fact]
    public async Task Contas_DeleteOfAnAccountThatAHistoricoUses_FailsAndRemovesNothing()
    {
        var historico = await Historico(trocoInicial: false);
        var conta = (string)(await Get($"/api/Historicos?historicoid={historico}"))[0]!["contaEntId"]!;
        // The account is referenced by the history as its entry account, so the delete is expected
        // to end in a 500.
        await Enviar(HttpMethod.Delete, $"/api/Contas/{conta}", null, HttpStatusCode.InternalServerError);
        // After the failed delete, both the account and the history must still exist.
        Assert.Single((await Get($"/api/Contas?contaid={conta}")).AsArray());
        Assert.Single((await Get($"/api/Historicos?historicoid={historico}")).AsArray());
    }

    [Fact]
    public async Task Contas_PutEmptyIdIs400_UnknownIs404()
    {
        var corpo = new { nome = "x", empresaId = await Empresa() };
        // An empty Guid is refused with 400 before any lookup, while a well-formed id that is not
        // stored gets 404.
        await Enviar(HttpMethod.Put, $"/api/Contas/{Guid.Empty}", corpo, HttpStatusCode.BadRequest);
        await Enviar(HttpMethod.Put, $"/api/Contas/{Desconhecido}", corpo, HttpStatusCode.NotFound);
        await Enviar(HttpMethod.Delete, $"/api/Contas/{Desconhecido}", null, HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Historicos_PostStoresAccountsAndFlag_GetFilters()
    {
        var id = await Historico(trocoInicial: false);
        var historico = (await Get($"/api/Historicos?historicoid={id}"))[0]!;
        Assert.False((bool)historico["trocoInicial"]!);
        Assert.NotEqual((string)historico["contaEntId"]!, (string)historico["contaSaiId"]!);
        Assert.Contains(id, (await Get("/api/Historicos")).ToJsonString());
    }

    [Fact]
    public async Task Movimentos_PostStoresTypeOperationAndCfops_GetFilters_UnknownIs404()
    {
        // CFOPs have no route here, so both are written directly. The Venda movement then points
        // to them.
        var (dentro, fora) = (await Gravar(new CFOP { Codigo = 5102 }), await Gravar(new CFOP { Codigo = 6102 }));
        var id = (string)(await Post("/api/Movimentos", new { empresaId = await Empresa(), nome = "Venda", tipoMovimento = 1, tipoOperacao = 1, cfopDentroId = dentro.Id, cfopForaId = fora.Id, movEstoque = true }))["id"]!;
        var movimento = (await Get($"/api/Movimentos?movimentoid={id}"))[0]!;
        // movEstoque is read as a nullable bool.
        Assert.Equal((1, 1, fora.Id, true), ((int)movimento["tipoMovimento"]!, (int)movimento["tipoOperacao"]!, (Guid)movimento["cfopForaId"]!, (bool?)movimento["movEstoque"]));
        Assert.Contains(id, (await Get("/api/Movimentos")).ToJsonString());
        await Get($"/api/Movimentos?movimentoid={Desconhecido}", HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Caixa_OpeningBalance_RefusedWithoutTrocoInicial_ThenRecordsMovement()
    {
        // The body is built with an opening balance of 150.50.
        var caixa = await Caixa((string)(await Condicao())["id"]!, 150.50m);
        // The first post answers 404 because no history flagged trocoInicial exists yet. Only this
        // test in the class creates one.
        await Post("/api/Caixa", caixa, HttpStatusCode.NotFound);
        var historico = await Historico(trocoInicial: true);
        var id = (string)(await Post("/api/Caixa", caixa))["id"]!;
        // Filtering by caixaid answers a single object rather than an array, so no [0] is taken.
        Assert.Equal(150.50m, (decimal)(await Get($"/api/Caixa?caixaid={id}"))["saldoInicial"]!);
        // Opening the register with a balance is expected to record exactly one movement for it,
        // linked to the trocoInicial history and carrying the full 150.50.
        var mov = (await Get("/api/CaixaMov")).AsArray().Single(m => (string)m!["caixaId"]! == id)!;
        Assert.Equal((historico, 150.50m), ((string)mov["historicoId"]!, (decimal)mov["valor"]!));
    }

    [Fact]
    public async Task CaixaMov_PostGetPutDelete()
    {
        var condicao = (string)(await Condicao())["id"]!;
        // The register opens with a zero balance, and the history is created without the
        // trocoInicial flag.
        var (caixa, historico) = ((string)(await Post("/api/Caixa", await Caixa(condicao, 0)))["id"]!, await Historico(false));
        // vencimento is sent as a day/month/year string.
        var id = (string)(await Post("/api/CaixaMov", new { caixaId = caixa, historicoId = historico, condicaoId = condicao, valor = 20m, vencimento = "20/12/2026", documento = "REC-1" }))["id"]!;
        // The same day/month/year text is expected back from the GET.
        Assert.Equal("20/12/2026", (string)(await Get($"/api/CaixaMov?caixamovid={id}"))[0]!["vencimento"]!);
        // The body's id matches the route id. The PUT answers the updated record, which the next
        // line reads.
        var alterado = await Enviar(HttpMethod.Put, $"/api/CaixaMov/{id}", new { id, caixaId = caixa, historicoId = historico, condicaoId = condicao, valor = 25m, documento = "REC-2" }, HttpStatusCode.OK);
        Assert.Equal((25m, "REC-2"), ((decimal)alterado["valor"]!, (string)alterado["documento"]!));
        await Enviar(HttpMethod.Delete, $"/api/CaixaMov/{id}", null, HttpStatusCode.NoContent);
        // After the delete, a filtered GET for the removed id answers 404.
        await Get($"/api/CaixaMov?caixamovid={id}", HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task CaixaMov_PutMismatchedIdIs400_UnknownIs404()
    {
        // A body id that differs from the route id is refused with 400 before any lookup, even
        // though both ids are unknown.
        await Enviar(HttpMethod.Put, $"/api/CaixaMov/{Desconhecido}", new { id = Guid.NewGuid() }, HttpStatusCode.BadRequest);
        // When the ids match but nothing is stored under them, the answer is 404.
        await Enviar(HttpMethod.Put, $"/api/CaixaMov/{Desconhecido}", new { id = Desconhecido }, HttpStatusCode.NotFound);
        await Enviar(HttpMethod.Delete, $"/api/CaixaMov/{Desconhecido}", null, HttpStatusCode.NotFound);
    }
}
