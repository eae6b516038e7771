/*
 * Integration tests for the Clientes and Fornecedores controllers. The two share route shapes, so
 * most tests are theories that run once for each route. People are created through each
 * controller's own POST and then checked either through the API or by reading Pessoas, Enderecos
 * and Contatos from the EFContext in a fresh scope. The address and contact tests rely on the same
 * PUT route creating a record when no id is sent and updating one when an id is sent.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Geral;

namespace GarteVex.Tests;

[Collection("api")]
public class PessoasTests
{
    private readonly ApiFactory _factory;
    private readonly HttpClient _client;

    public PessoasTests(ApiFactory factory) => (_factory, _client) = (factory, factory.CreateClient());

    /// <summary>
    /// The action is awaited before the scope is disposed, so its context stays usable for the
    /// whole query.
    /// </summary>
    private async Task<T> NoBanco<T>(Func<EFContext, Task<T>> acao)
    {
        using var scope = _factory.Services.CreateScope();
        return await acao(scope.ServiceProvider.GetRequiredService<EFContext>());
    }

    /// <summary>
    /// Reads the body as JSON without checking the status, so callers that care about the status
    /// assert it separately.
    /// </summary>
    private static async Task<JsonElement> Json(HttpResponseMessage resposta) => JsonDocument.Parse(await resposta.Content.ReadAsStringAsync()).RootElement;

    /// <summary>
    /// GetProperty throws when the property is missing, so a missing field fails the test at this
    /// point.
    /// </summary>
    private static string? S(JsonElement e, string nome) => e.GetProperty(nome).GetString();

    // A person created through the controller's own POST, flagged so that both lists hold it.
    private async Task<Guid> Nova(string rota, object? corpo = null) =>
        (await Json(await _client.PostAsJsonAsync($"/api/{rota}", corpo ?? new { nome = "Ana Lima", fornecedor = true }))).GetProperty("id").GetGuid();

    [Fact]
    public async Task Create_ClientSimpleClientAndSupplier_AreStoredWithTheirFlags()
    {
        // The birth date is sent as day/month/year and is expected to be stored as 10 May 1990.
        var cliente = await Nova("Clientes", new { nome = "João Araújo", cpfcnpj = "52998224725", dataNasc = "10/05/1990" });
        // The simple client route stores the given name in Fantasia and sets the Cliente flag.
        var simples = await Nova("Clientes/ClienteSimples", new { nome = "Jose Souza" });
        var fornecedor = await Nova("Fornecedores", new { nome = "Distribuidora Amazônia" });

        // Loads the three new rows into a dictionary keyed by Id for the checks below.
        var pessoas = await NoBanco(c => c.Pessoas.Where(p => p.Id == cliente || p.Id == simples || p.Id == fornecedor).ToDictionaryAsync(p => p.Id));
        Assert.Equal((true, new DateTime(1990, 5, 10), "52998224725", "João Araújo"), (pessoas[cliente].Cliente == true, pessoas[cliente].DataNasc, pessoas[cliente].CPFCNPJ, pessoas[cliente].Nome));
        Assert.Equal((true, "Jose Souza"), (pessoas[simples].Cliente == true, pessoas[simples].Fantasia));
        Assert.True(pessoas[fornecedor].Fornecedor);
        Assert.Contains(fornecedor.ToString(), await _client.GetStringAsync($"/api/Fornecedores?id={fornecedor}"));
    }

    /// <summary>
    /// The page answer names its array "clientes" on one route and "data" on the other, so the
    /// second argument selects it.
    /// </summary>
    [Theory, InlineData("Clientes", "clientes"), InlineData("Fornecedores", "data")]
    public async Task PageAndGet_AnswerThePersonWithCityUfAndContacts_MoreThan25Gets400(string rota, string lista)
    {
        // Two people are created so that a page of size 2 can be full.
        var (id, _) = (await Nova(rota), await Nova(rota));
        var cidade = new Cidade { Nome = "Belém", UF = new UF { Sigla = "PA" } };
        // The city is saved with a new UF, and its Id is set by the save before the PUT uses it.
        // The unflagged person must not be counted in either total.
        await NoBanco(c => { c.Cidades.Add(cidade); c.Pessoas.Add(new Pessoa { Nome = "Nem cliente nem fornecedor" }); return c.SaveChangesAsync(); });
        await _client.PutAsJsonAsync($"/api/{rota}/Endereco", new { pessoaId = id, logradouro = "Rua A", cidadeId = cidade.Id });
        await _client.PutAsJsonAsync($"/api/{rota}/contato", new { pessoaId = id, telefone = "9132220000" });

        // A GET by id answers an array. Its address carries the city's name and the UF's sigla.
        var pessoa = (await Json(await _client.GetAsync($"/api/{rota}?id={id}")))[0];
        Assert.Equal(("Belém", "PA"), (S(pessoa.GetProperty("enderecos")[0], "cidade"), S(pessoa.GetProperty("enderecos")[0], "uf")));
        Assert.Equal("9132220000", S(pessoa.GetProperty("contatos")[0], "telefone"));
        // The segments are the page and the page size. A size of 2 is expected to return exactly 2
        // people.
        var pagina = await Json(await _client.GetAsync($"/api/{rota}/1/2"));
        Assert.Equal(2, pagina.GetProperty(lista).GetArrayLength());
        // The total must equal the number of stored people flagged for that route, counted at the
        // same moment.
        Assert.Equal(await NoBanco(c => c.Pessoas.CountAsync(p => rota == "Clientes" ? p.Cliente == true : p.Fornecedor == true)), pagina.GetProperty("total").GetInt32());
        Assert.Equal(HttpStatusCode.OK, (await _client.GetAsync($"/api/{rota}/0/5")).StatusCode);
        // A page size of 26 or 40 is above the limit of 25, so both requests get 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.GetAsync($"/api/{rota}/0/26")).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.GetAsync($"/api/{rota}/30/40")).StatusCode);
    }

    [Theory, InlineData("Clientes"), InlineData("Fornecedores")]
    public async Task AddressesAndContacts_AddUpdateRemove_UnknownGets404(string rota)
    {
        var id = await Nova(rota);
        // With no id, the PUT creates the address and answers its new id.
        var endereco = (await Json(await _client.PutAsJsonAsync($"/api/{rota}/Endereco", new { pessoaId = id, logradouro = "Rua A" }))).GetProperty("id").GetGuid();
        var contato = (await Json(await _client.PutAsJsonAsync($"/api/{rota}/contato", new { pessoaId = id, telefone = "1" }))).GetProperty("id").GetGuid();
        // The same route with the address id updates that address instead of adding another one.
        Assert.Equal(HttpStatusCode.OK, (await _client.PutAsJsonAsync($"/api/{rota}/Endereco", new { id = endereco, pessoaId = id, logradouro = "Rua B" })).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await _client.PutAsJsonAsync($"/api/{rota}/contato", new { id = contato, pessoaId = id, nome = "Ana", telefone = "2" })).StatusCode);

        // SingleAsync proves that the update replaced the address rather than adding a second row.
        Assert.Equal("Rua B", await NoBanco(c => c.Enderecos.Where(e => e.PessoaId == id).Select(e => e.Logradouro).SingleAsync()));
        var salvo = await NoBanco(c => c.Contatos.SingleAsync(e => e.PessoaId == id));
        Assert.Equal(("Ana", "2"), (salvo.Nome, salvo.Telefone));
        foreach (var remover in new[] { $"remover-endereco/{id}/{endereco}", $"remover-contato/{id}/{contato}" })
        {
            Assert.Equal(HttpStatusCode.NoContent, (await _client.DeleteAsync($"/api/{rota}/{remover}")).StatusCode);
            // Each removal route takes the person id and the item id. Repeating a removal answers
            // 404 because the item is already gone.
            Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync($"/api/{rota}/{remover}")).StatusCode);
        }
    }

    [Theory, InlineData("Clientes"), InlineData("Fornecedores")]
    public async Task Patch_ChangesTheStoredPerson(string rota)
    {
        var id = await Nova(rota);
        // A JSON Patch that replaces fantasia, sent with the json-patch content type.
        var patch = new StringContent("[{\"op\":\"replace\",\"path\":\"/fantasia\",\"value\":\"Ana Doces\"}]", Encoding.UTF8, "application/json-patch+json");
        Assert.Equal(HttpStatusCode.OK, (await _client.PatchAsync($"/api/{rota}/{id}", patch)).StatusCode);
        Assert.Equal("Ana Doces", await NoBanco(c => c.Pessoas.Where(p => p.Id == id).Select(p => p.Fantasia).SingleAsync()));
    }

    [Theory, InlineData("Clientes"), InlineData("Fornecedores")]
    public async Task Files_AreStoredAndAnswered_EmptyFileGets400(string rota)
    {
        var id = await Nova(rota);
        // Builds a multipart body whose file part is named "arquivo".
        MultipartFormDataContent Arquivo(string conteudo) => new() { { new StringContent(conteudo), "arquivo", "doc.txt" } };
        Assert.Equal(HttpStatusCode.Created, (await _client.PostAsync($"/api/{rota}/arquivo?id={id}", Arquivo("contrato"))).StatusCode);

        var arquivos = await Json(await _client.GetAsync($"/api/{rota}/arquivo/{id}"));
        // The stored bytes come back as base64 in "documento" and decode to the uploaded text.
        Assert.Equal("contrato", Encoding.UTF8.GetString(arquivos[0].GetProperty("documento").GetBytesFromBase64()));
        // An empty file is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.PostAsync($"/api/{rota}/arquivo?id={id}", Arquivo(""))).StatusCode);
    }

    [Theory, InlineData("Clientes"), InlineData("Fornecedores")]
    public async Task Delete_RemovesThePerson_UnknownGets404(string rota)
    {
        var id = await Nova(rota);
        Assert.Equal(HttpStatusCode.NoContent, (await _client.DeleteAsync($"/api/{rota}/{id}")).StatusCode);
        // A second delete of the same person finds nothing and answers 404.
        Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync($"/api/{rota}/{id}")).StatusCode);
    }
}
