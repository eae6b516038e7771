/*
 * Integration tests for products and stock: product create, page, get, patch, files and delete,
 * plus stock movements and the balances they leave. The static helpers take the client or the
 * factory as arguments, so they need no instance of this class. Produto creates its department and
 * group once per run and reuses that group for every product. The stock tests create a product and
 * a stock place, post movements, and then read /api/Estoque as text to look for the balance.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Cadastros;

namespace GarteVex.Tests;

[Collection("api")]
public class ProdutosEstoqueTests
{
    private readonly ApiFactory _factory;
    private readonly HttpClient _client;

    public ProdutosEstoqueTests(ApiFactory factory) => (_factory, _client) = (factory, factory.CreateClient());

    /// <summary>
    /// EnsureSuccessStatusCode throws on any non-2xx status, so a failed create fails the calling
    /// test before "id" is read.
    /// </summary>
    public static async Task<Guid> Id(HttpResponseMessage resposta) =>
        JsonDocument.Parse(await resposta.EnsureSuccessStatusCode().Content.ReadAsStringAsync()).RootElement.GetProperty("id").GetGuid();

    /// <summary>
    /// Static, so every test in the run shares the one group. It stays null until the first Produto
    /// call.
    /// </summary>
    private static Guid? _grupo;

    public static async Task<Guid> Produto(HttpClient client, string nome = "Guaraná 2L", object? marcaId = null)
    {
        // The ??= posts the department and group only while _grupo is null. The department post
        // runs first because its id is part of the group's body.
        _grupo ??= await Id(await client.PostAsJsonAsync("/api/Grupos", new { nome = "Bebidas", departamentoId = await Id(await client.PostAsJsonAsync("/api/Departamentos", new { nome = "Mercearia" })) }));
        // Every product here is posted with codigo 7, so repeated calls create products that share
        // that code.
        return await Id(await client.PostAsJsonAsync("/api/Produtos", new { codigo = 7, nome, marcaId, grupoId = _grupo }));
    }

    public static async Task<Guid> Empresa(ApiFactory factory)
    {
        var empresa = new Empresa { ConnectionString = "", Pessoa = new Pessoa { Nome = "Loja" } };
        using var scope = factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<EFContext>();
        context.Empresas.Add(empresa);
        await context.SaveChangesAsync();
        return empresa.Id;
    }

    public static async Task<Guid> Local(ApiFactory factory, HttpClient client)
    {
        var filialId = await Empresa(factory);
        // The place belongs to a newly stored company, which is passed as filialId.
        var id = await Id(await client.PostAsJsonAsync("/api/LocalEstoque", new { nome = "Depósito", filialId, endereco = "Rua A" }));
        (await client.PutAsJsonAsync("/api/LocalEstoque", new { id, nome = "Depósito", filialId, endereco = "Rua A", padrao = true })).EnsureSuccessStatusCode();
        return id;
    }

    /// <summary>
    /// tipoMov is always 2. Going by the tests, operacao 0 adds the quantity and 1 subtracts it.
    /// </summary>
    public static Task<HttpResponseMessage> Mover(HttpClient client, Guid produto, Guid local, decimal quantidade, int operacao) =>
        client.PostAsJsonAsync("/api/MovEstoque", new { produtoId = produto, localEstoqueId = local, quantidade, tipoMov = 2, tipoOperacao = operacao });

    /// <summary>
    /// Returns the raw JSON text, so checks match exact substrings such as "saldoAtual":12.0.
    /// </summary>
    private async Task<string> Saldo(Guid produto) => await _client.GetStringAsync($"/api/Estoque?produtoid={produto}");

    [Fact]
    public async Task Produto_CreatePageAndGet_AnswerTheNamesOfItsRegisters()
    {
        var marca = await Id(await _client.PostAsJsonAsync("/api/Marca", new { nome = "Marca Pará" }));
        var id = await Produto(_client, "Guaraná Marca", marca);

        // A GET by id names the product's brand instead of only giving its id.
        Assert.Contains("\"marca\":\"Marca Pará\"", await _client.GetStringAsync($"/api/Produtos?id={id}"));
        Assert.Contains(id.ToString(), await _client.GetStringAsync("/api/Produtos/1/25"));
        await Produto(_client);
        // With at least two products stored, page 2 of size 1 must hold exactly one product.
        Assert.Single(JsonDocument.Parse(await _client.GetStringAsync("/api/Produtos/2/1")).RootElement.GetProperty("produtos").EnumerateArray());
        // A page size of 30 is above the limit of 25.
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.GetAsync("/api/Produtos/1/30")).StatusCode);
    }

    [Fact]
    public async Task Produto_Patch_ChangesTheStoredProduct_UnknownGets404()
    {
        var id = await Produto(_client);
        // The patch path uses "/Nome" with a capital letter.
        var patch = new StringContent("[{\"op\":\"replace\",\"path\":\"/Nome\",\"value\":\"Guaraná Zero\"}]", Encoding.UTF8, "application/json-patch+json");

        (await _client.PatchAsync($"/api/Produtos/{id}", patch)).EnsureSuccessStatusCode();

        Assert.Contains("Guaraná Zero", await _client.GetStringAsync($"/api/Produtos?id={id}"));
        // Patching an id that no product has answers 404.
        Assert.Equal(HttpStatusCode.NotFound, (await _client.PatchAsync($"/api/Produtos/{Guid.NewGuid()}", patch)).StatusCode);
    }

    [Fact]
    public async Task Produto_Files_AreStoredAndListed_EmptyGets400()
    {
        var id = await Produto(_client);
        MultipartFormDataContent Arquivo(string conteudo) => new() { { new StringContent(conteudo), "arquivo", "foto.txt" } };

        Assert.Equal(HttpStatusCode.Created, (await _client.PostAsync($"/api/Produtos/arquivo?id={id}", Arquivo("foto"))).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.PostAsync($"/api/Produtos/arquivo?id={id}", Arquivo(""))).StatusCode);
        // The file list returns the stored bytes as base64.
        Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("foto")), await _client.GetStringAsync($"/api/Produtos/arquivo/{id}"));
    }

    [Fact]
    public async Task Produto_Delete_RemovesIt_UnknownGets404()
    {
        var id = await Produto(_client);
        Assert.Equal(HttpStatusCode.NoContent, (await _client.DeleteAsync($"/api/Produtos/{id}")).StatusCode);
        // After the delete, a GET by id answers an empty array rather than a 404.
        Assert.Equal("[]", await _client.GetStringAsync($"/api/Produtos?id={id}"));
        Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync($"/api/Produtos/{id}")).StatusCode);
    }

    [Fact]
    public async Task MovEstoque_FirstCreatesTheBalance_EntryAdds_ExitSubtracts_QueryNamesPlaceAndProduct()
    {
        var (produto, local) = (await Produto(_client, "Farinha"), await Local(_factory, _client));

        // The first movement creates the product's balance row at this place.
        Assert.Equal(HttpStatusCode.Created, (await Mover(_client, produto, local, 10, 0)).StatusCode);
        // Without a place the entry takes the place of the product's balance row.
        Assert.Equal(HttpStatusCode.Created, (await Mover(_client, produto, Guid.Empty, 5, 0)).StatusCode);
        // An exit of 3.
        await Mover(_client, produto, local, 3, 1);

        var saldo = await Saldo(produto);
        // The balance is 10 + 5 - 3 = 12, so the entry posted without a place was added to the
        // same row.
        Assert.Contains("\"saldoAtual\":12.0", saldo);
        Assert.Contains("\"local\":\"Depósito\"", saldo);
        Assert.Contains("\"produto\":\"Farinha\"", saldo);
        Assert.Contains(produto.ToString(), await _client.GetStringAsync("/api/Estoque"));
        Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync($"/api/Estoque?produtoid={Guid.NewGuid()}")).StatusCode);
    }

    [Fact]
    public async Task MovEstoque_AFirstExitStartsTheBalanceBelowZero()
    {
        var (produto, local) = (await Produto(_client, "Acucar"), await Local(_factory, _client));
        // An exit with no earlier balance still creates the row, starting at -5.
        Assert.Equal(HttpStatusCode.Created, (await Mover(_client, produto, local, 5, 1)).StatusCode);
        Assert.Contains("\"saldoAtual\":-5.0", await Saldo(produto));
    }

    [Fact]
    public async Task MovEstoque_UnknownProductOrPlace_FailsAndWritesNothing()
    {
        // novo is a product that has no movements at all.
        var (produto, local, novo) = (await Produto(_client), await Local(_factory, _client), await Produto(_client));
        // This sets the balance of produto to 4 before the failing calls.
        await Mover(_client, produto, local, 4, 0);

        Assert.Contains("Produto não encontrado", await (await Mover(_client, Guid.NewGuid(), local, 1, 0)).Content.ReadAsStringAsync());
        Assert.Contains("Local informado não existe", await (await Mover(_client, produto, Guid.NewGuid(), 1, 0)).Content.ReadAsStringAsync());
        // Unlike the line above, this product has no balance row, and with an unknown place the
        // request ends in a 500.
        Assert.Equal(HttpStatusCode.InternalServerError, (await Mover(_client, novo, Guid.NewGuid(), 1, 0)).StatusCode);

        // The failed calls left the balance at 4.
        Assert.Contains("\"saldoAtual\":4.0", await Saldo(produto));
        // novo still has no balance row, so its stock query answers 404.
        Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync($"/api/Estoque?produtoid={novo}")).StatusCode);
        using var scope = _factory.Services.CreateScope();
        // Exactly one movement is stored for produto, so the failed call with an unknown place
        // wrote no movement row.
        Assert.Equal(1, await scope.ServiceProvider.GetRequiredService<EFContext>().MovEstoque.CountAsync(m => m.ProdutoId == produto));
    }
}
