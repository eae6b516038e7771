/*
 * Integration tests for the generic record endpoints, run through an HttpClient from the shared
 * ApiFactory fixture. Rows are seeded straight into EFContext through NoBanco and Salvar. They are
 * then read or changed over HTTP with OData queries, page routes, id lookups, updates, deletes and
 * CSV export and import, and the database is queried again to check what changed. Names made by
 * Unico keep one test's rows apart from others in the same database, so assertions filter by that
 * prefix or by Id rather than counting whole tables.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Fiscal;
using GarteVex.Domain.Models.Geral;
using GarteVex.Domain.Models.Produtos;

namespace GarteVex.Tests;

/// <summary>
/// Tests in the "api" collection run one at a time and receive the ApiFactory through the
/// constructor. Rows written by other tests can be present, so no check assumes an empty table.
/// </summary>
[Collection("api")]
public class RegistrosTests
{
    private readonly ApiFactory _factory;
    private readonly HttpClient _client;

    /// <summary>
    /// The client is anonymous; tests that need a role log in through _factory.Entrar instead.
    /// </summary>
    public RegistrosTests(ApiFactory factory) => (_factory, _client) = (factory, factory.CreateClient());

    /// <summary>
    /// Each call opens its own DI scope, so every action gets a fresh EFContext and nothing stays
    /// tracked between a seed and a later read.
    /// </summary>
    private async Task<T> NoBanco<T>(Func<EFContext, Task<T>> acao)
    {
        using var scope = _factory.Services.CreateScope();
        return await acao(scope.ServiceProvider.GetRequiredService<EFContext>());
    }

    /// <summary>
    /// Adds and saves the item in one scope and returns the same instance, whose keys EF Core has
    /// filled in, so callers can use item.Id afterwards.
    /// </summary>
    private Task<T> Salvar<T>(T item) where T : class => NoBanco(async c => { c.Add(item); await c.SaveChangesAsync(); return item; });

    /// <summary>
    /// Builds a Bairro with a new Cidade and UF, all saved by one SaveChanges; after the save,
    /// CidadeId on the returned object holds the new city's key.
    /// </summary>
    private Task<Bairro> NovoBairro(string nome) =>
        Salvar(new Bairro { Id = Guid.NewGuid(), Nome = nome, Cidade = new Cidade { Id = Guid.NewGuid(), Nome = "Campinas", UF = new UF { Id = Guid.NewGuid(), Sigla = "SP" } } });

    /// <summary>
    /// Builds a prefix of T plus the first eight hex digits of a new Guid, unique enough to select
    /// one test's rows with startswith.
    /// </summary>
    private static string Unico() => "T" + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Parses the body without checking the status code, so callers assert the status separately
    /// where it matters.
    /// </summary>
    private static async Task<JsonElement> Json(HttpResponseMessage resposta) => JsonDocument.Parse(await resposta.Content.ReadAsStringAsync()).RootElement;

    [Fact]
    public async Task Get_ODataFilterOrderByTop_AnswersTheFilteredRows()
    {
        var p = Unico();
        await Salvar(new Banco { Nome = p + "A" });
        await Salvar(new Banco { Nome = p + "B" });
        // With rows pA and pB, descending order puts pB first and $top=1 keeps only it.
        var linhas = await Json(await _client.GetAsync($"/api/Bancos?$filter=startswith(Nome,'{p}')&$orderby=Nome desc&$top=1"));
        Assert.Equal(p + "B", Assert.Single(linhas.EnumerateArray()).GetProperty("nome").GetString());
    }

    [Fact]
    public async Task Get_ODataSelectAndExpand_WriteOnlyTheChosenFields()
    {
        var p = Unico();
        await Salvar(new Banco { Nome = p + "B", CodBan = "2" });
        await Salvar(new Banco { Nome = p + "A", CodBan = "1" });
        // This is an exact string match: with $select the body carries only Nome, in PascalCase,
        // unlike the camelCase nome of full rows in the test above.
        Assert.Equal($"[{{\"Nome\":\"{p}A\"}},{{\"Nome\":\"{p}B\"}}]", await _client.GetStringAsync($"/api/Bancos?$filter=startswith(Nome,'{p}')&$select=Nome&$orderby=Nome"));
        var cidade = (await NovoBairro(p)).CidadeId;
        // $expand with a nested $select brings the city's UF with only its Sigla.
        var linha = Assert.Single((await Json(await _client.GetAsync($"/api/Cidades?$filter=Id eq {cidade}&$select=Nome&$expand=UF($select=Sigla)"))).EnumerateArray());
        Assert.Equal(("Campinas", "SP"), (linha.GetProperty("Nome").GetString(), linha.GetProperty("UF").GetProperty("Sigla").GetString()));
    }

    [Fact]
    public async Task Page_Generic1_AnswersTotalPagesAndTheDTOs()
    {
        var bairro = await NovoBairro(Unico());
        // Requests page 1 of size 25; total and pages count every Bairro in the shared database,
        // so only lower bounds are checked.
        var pagina = await Json(await _client.GetAsync("/api/Bairros/1/25"));
        Assert.Equal(1, pagina.GetProperty("page").GetInt32());
        Assert.True(pagina.GetProperty("total").GetInt32() >= 1 && pagina.GetProperty("pages").GetInt32() >= 1);
        var linha = pagina.GetProperty("rows").EnumerateArray().Single(r => r.GetProperty("id").GetGuid() == bairro.Id);
        Assert.False(linha.TryGetProperty("cidadeId", out _)); // BairroDTOs, not the entity
    }

    [Fact]
    public async Task Page_MoreThan25_Gets400_OnBothBases_AFirstPageFromZeroAnswers()
    {
        // Page 0 is accepted as a first page, while any page size above 25 is refused with a
        // message on both the Bancos and the Cores route.
        Assert.Equal(HttpStatusCode.OK, (await _client.GetAsync("/api/Bancos/0/25")).StatusCode);
        foreach (var url in new[] { "/api/Bancos/1/27", "/api/Cores/30/40" })
        {
            var resposta = await _client.GetAsync(url);
            Assert.Equal(HttpStatusCode.BadRequest, resposta.StatusCode);
            Assert.StartsWith("Somente 25 Registros", await resposta.Content.ReadAsStringAsync());
        }
    }

    [Fact]
    public async Task Post_GivesIdAndNextNumero_Generic1AnswersTheDTOs()
    {
        var primeiro = await Json(await _client.PostAsJsonAsync("/api/Bancos", new { nome = Unico() }));
        var segundo = await Json(await _client.PostAsJsonAsync("/api/Bancos", new { nome = Unico() }));
        Assert.NotEqual(Guid.Empty, segundo.GetProperty("id").GetGuid());
        // The server assigns Numero as the next number, so two posts in a row differ by exactly
        // one, e.g. 41 then 42.
        Assert.Equal(primeiro.GetProperty("numero").GetInt32() + 1, segundo.GetProperty("numero").GetInt32());

        var bairro = await Json(await _client.PostAsJsonAsync("/api/Bairros", new { nome = "Centro", cep = "01000-000" }));
        Assert.NotEqual(Guid.Empty, bairro.GetProperty("id").GetGuid());
        Assert.True(bairro.GetProperty("numero").GetInt32() > 0);
        // The Bairro answer is a DTO, which has no excluido field.
        Assert.False(bairro.TryGetProperty("excluido", out _));
    }

    [Fact]
    public async Task Update_PatchOnGeneric_PutOnGeneric1()
    {
        var banco = await Salvar(new Banco { Id = Guid.NewGuid(), Numero = 1, Nome = "Antigo" });
        var cor = await Salvar(new Cor { Id = Guid.NewGuid(), Numero = 1, Nome = "Azul" });
        // Bancos takes PATCH and Cores takes PUT for the same full-object update; the database is
        // checked afterwards rather than the response.
        Assert.Equal(HttpStatusCode.OK, (await _client.PatchAsync("/api/Bancos", JsonContent.Create(new { id = banco.Id, numero = 1, nome = "Novo" }))).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await _client.PutAsJsonAsync("/api/Cores", new { id = cor.Id, numero = 1, nome = "Verde" })).StatusCode);
        Assert.Equal("Novo", await NoBanco(c => c.Set<Banco>().Where(b => b.Id == banco.Id).Select(b => b.Nome).SingleAsync()));
        Assert.Equal("Verde", await NoBanco(c => c.Set<Cor>().Where(b => b.Id == cor.Id).Select(b => b.Nome).SingleAsync()));
    }

    [Fact]
    public async Task GetById_Generic1_AnswersTheDTOsWithRelatedRecords()
    {
        var bairro = await NovoBairro("Cambui");
        // The id query answers an array with one BairroDTO, which nests the related Cidade by name
        // instead of carrying cidadeId.
        var linha = Assert.Single((await Json(await _client.GetAsync($"/api/Bairros?id={bairro.Id}"))).EnumerateArray());
        Assert.Equal("Cambui", linha.GetProperty("nome").GetString());
        Assert.Equal("Campinas", linha.GetProperty("cidade").GetProperty("nome").GetString());
        Assert.False(linha.TryGetProperty("cidadeId", out _));
    }

    [Fact]
    public async Task Delete_RemovesTheRecord_UnknownGets404()
    {
        var banco = await Salvar(new Banco { Id = Guid.NewGuid(), Nome = Unico() });
        Assert.Equal(HttpStatusCode.OK, (await _client.DeleteAsync($"/api/Bancos/{banco.Id}")).StatusCode);
        // A second delete of the same Id answers 404, as does an unknown Id sent by an admin to
        // another route.
        Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync($"/api/Bancos/{banco.Id}")).StatusCode);
        var (admin, _) = await _factory.Entrar("admin");
        Assert.Equal(HttpStatusCode.NotFound, (await admin.DeleteAsync($"/api/Cores/{Guid.NewGuid()}")).StatusCode);
    }

    private static MultipartFormDataContent Csv(string conteudo) => new() { { new StringContent(conteudo), "file", "Banco.csv" } };

    /// <summary>
    /// Takes an AsNoTracking snapshot of every Banco, used to compare the table before and after an
    /// import.
    /// </summary>
    private Task<List<Banco>> Bancos() => NoBanco(c => c.Set<Banco>().AsNoTracking().ToListAsync());

    [Fact]
    public async Task Csv_ExportBancosThenImport_AddsTheRowsAgainWithNewNumbers()
    {
        await Salvar(new Banco { Id = Guid.NewGuid(), Numero = 1, CodBan = "001", Nome = Unico() });
        var antes = await Bancos();
        // Export needs a logged-in user; the usuario role is enough, while the import below is
        // done as admin.
        Assert.Equal(HttpStatusCode.Unauthorized, (await _client.PostAsync("/api/Bancos/ExportarCSV", null)).StatusCode);
        var (usuario, _) = await _factory.Entrar("usuario");
        // take=1000 asks for up to 1000 rows, so the export covers the whole table only while it
        // holds no more than that; the header lists every Banco column.
        var csv = await (await usuario.PostAsync("/api/Bancos/ExportarCSV?take=1000", null)).Content.ReadAsStringAsync();
        Assert.StartsWith("Id,Numero,CodBan,Nome,Site,Ativo,Sincronizado", csv);

        var (admin, _) = await _factory.Entrar("admin");
        Assert.Equal(HttpStatusCode.OK, (await admin.PostAsync("/api/Bancos/ImportarCSV", Csv(csv))).StatusCode);
        // Imported rows get numbers after the largest existing one. With 5 rows and a maximum of
        // 7, the new rows must be numbered 8 to 12, and their names must match the exported ones.
        var maximo = antes.Max(b => b.Numero);
        var novos = (await Bancos()).Where(b => b.Numero > maximo).OrderBy(b => b.Numero).ToList();
        Assert.Equal(Enumerable.Range(maximo + 1, antes.Count), novos.Select(b => b.Numero));
        Assert.Equal(antes.Select(b => b.Nome).Order(), novos.Select(b => b.Nome).Order());
    }

    [Fact]
    public async Task Csv_Generic1FallsBackToItsOwnDTOs_CoresRoundTrip_BairrosAndRegraTribExport()
    {
        await Salvar(new Cor { Id = Guid.NewGuid(), Numero = 1, Nome = Unico() });
        var antes = await NoBanco(c => c.Set<Cor>().AsNoTracking().ToListAsync());
        Assert.Equal(HttpStatusCode.Unauthorized, (await _client.PostAsync("/api/Cores/ExportarCSV", null)).StatusCode);
        var (admin, _) = await _factory.Entrar("admin");
        var csv = await (await admin.PostAsync("/api/Cores/ExportarCSV?take=1000", null)).Content.ReadAsStringAsync();
        Assert.Equal(HttpStatusCode.OK, (await admin.PostAsync("/api/Cores/ImportarCSV", Csv(csv))).StatusCode);
        // New Cores are found by Ids not present before, since the import writes fresh Ids; their
        // sorted numbers must run on from the old maximum.
        var novos = (await NoBanco(c => c.Set<Cor>().AsNoTracking().ToListAsync())).Where(c => antes.All(a => a.Id != c.Id)).ToList();
        Assert.Equal(antes.Select(c => c.Nome).Order(), novos.Select(c => c.Nome).Order());
        Assert.Equal(Enumerable.Range(antes.Max(c => c.Numero) + 1, antes.Count), novos.Select(c => c.Numero).Order());

        var bairro = await NovoBairro(Unico());
        // Bairros and RegraTrib export through their own DTOs; the test only checks that the
        // seeded name appears in the CSV.
        Assert.Contains(bairro.Nome, await (await admin.PostAsync("/api/Bairros/ExportarCSV?take=1000", null)).Content.ReadAsStringAsync());
        // RegraTrib needs an EmpresaId, taken from the helper in ProdutosEstoqueTests.
        var regra = await Salvar(new RegraTrib { Id = Guid.NewGuid(), EmpresaId = await ProdutosEstoqueTests.Empresa(_factory), Nome = Unico() });
        Assert.Contains(regra.Nome, await (await admin.PostAsync("/api/RegraTrib/ExportarCSV?take=1000", null)).Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Put_Generic1_TabPrecoWithADate_RegraTribWithItsEmpresaId()
    {
        var empresa = await ProdutosEstoqueTests.Empresa(_factory);
        var tabela = await Salvar(new TabPreco { Id = Guid.NewGuid(), EmpresaId = empresa, Nome = "Varejo" });
        var regra = await Salvar(new RegraTrib { Id = Guid.NewGuid(), EmpresaId = empresa, Nome = "Interna" });
        // dataExpira is sent as day/month/year text, and the stored DataExpira must be 30 June
        // 2027.
        Assert.Equal(HttpStatusCode.OK, (await _client.PutAsJsonAsync("/api/TabPreco", new { id = tabela.Id, empresaId = empresa, nome = "Varejo", expira = true, dataExpira = "30/06/2027" })).StatusCode);
        // RegraTrib is updated with its EmpresaId repeated in the body.
        Assert.Equal(HttpStatusCode.OK, (await _client.PutAsJsonAsync("/api/RegraTrib", new { id = regra.Id, empresaId = empresa, nome = "Interna 2" })).StatusCode);
        Assert.Equal(new DateTime(2027, 6, 30), await NoBanco(c => c.TabPreco.Where(t => t.Id == tabela.Id).Select(t => t.DataExpira).SingleAsync()));
        Assert.Equal("Interna 2", await NoBanco(c => c.RegraTrib.Where(r => r.Id == regra.Id).Select(r => r.Nome).SingleAsync()));
    }

    [Fact]
    public async Task Csv_ABadFileRollsBack()
    {
        var (admin, _) = await _factory.Entrar("admin");

        var nome = Unico();
        // The header is followed by two rows: the first is valid, and the second carries an
        // 11-character CodBan that the test expects the import to fail on.
        var ruim = $"Id,Numero,CodBan,Nome,Site,Ativo,Sincronizado\n{Guid.Empty},0,104,{nome},,True,False\n{Guid.Empty},0,12345678901,Longo,,True,False\n";
        Assert.Equal(HttpStatusCode.InternalServerError, (await admin.PostAsync("/api/Bancos/ImportarCSV", Csv(ruim))).StatusCode);
        // The 500 must undo the whole import, so the valid first row is not kept either.
        Assert.DoesNotContain(await Bancos(), b => b.Nome == nome);
    }
}
