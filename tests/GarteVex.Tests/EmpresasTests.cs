/*
 * Exercises the company endpoints end to end on the shared ApiFactory: registration with its user,
 * person, link and mailed code; branches; listing and reading; update; address, certificate and
 * logo uploads; and deletion. Requests go through an anonymous client, or through a signed-in one
 * from ApiFactory.Entrar where the route needs it. Each result is then checked again in the
 * database through NoBanco. Random CNPJs keep the tests' companies apart in the shared database.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Enums;
using GarteVex.Domain.Models.Geral;

namespace GarteVex.Tests;

[Collection("api")]
public class EmpresasTests
{
    private readonly ApiFactory _factory;
    private readonly HttpClient _client;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own anonymous client on
    /// the shared factory.
    /// </summary>
    public EmpresasTests(ApiFactory factory) => (_factory, _client) = (factory, factory.CreateClient());

    private async Task<T> NoBanco<T>(Func<EFContext, Task<T>> acao)
    {
        // A new scope per call gives a fresh EFContext, so reads see what the API saved rather
        // than entities tracked earlier.
        using var scope = _factory.Services.CreateScope();
        return await acao(scope.ServiceProvider.GetRequiredService<EFContext>());
    }

    /// <summary>
    /// NextInt64 excludes its upper bound, so the result always has 14 digits, from 10000000000000
    /// up to 99999999999998. No check digits are computed.
    /// </summary>
    private static string NovoCnpj() => Random.Shared.NextInt64(10_000_000_000_000, 99_999_999_999_999).ToString();

    private static async Task<JsonElement> Json(HttpResponseMessage resposta) => JsonDocument.Parse(await resposta.Content.ReadAsStringAsync()).RootElement;

    private static string? S(JsonElement e, string nome) => e.GetProperty(nome).GetString();

    /// <summary>
    /// The e-mail is derived from the CNPJ, so each company's user and .eml file can be found by
    /// it. confirmar defaults to the password.
    /// </summary>
    private Task<HttpResponseMessage> Registrar(string cnpj, string confirmar = "Senha#123") =>
        _client.PostAsJsonAsync("/api/Empresas/registrar-empresa", new { cnpj, nome = "Loja Teste", email = $"e{cnpj}@loja.test", senha = "Senha#123", confirmarSenha = confirmar });

    private async Task<(Guid id, string cnpj)> NovaEmpresa()
    {
        var cnpj = NovoCnpj();
        return ((await Json(await Registrar(cnpj))).GetProperty("id").GetGuid(), cnpj);
    }

    [Fact]
    public async Task RegistrarEmpresa_CreatesUserPersonCompanyAndLink_MailsTheCode_RefusesSameCnpjAndPasswordMismatch()
    {
        var cnpj = NovoCnpj();
        var resposta = await Registrar(cnpj);
        Assert.Equal(HttpStatusCode.Created, resposta.StatusCode);
        var id = (await Json(resposta)).GetProperty("id").GetGuid();

        var empresa = await NoBanco(c => c.Empresas.Include(e => e.Pessoa).SingleAsync(e => e.Id == id));
        // Each company gets a connection string like the test one, but with its database named
        // after the CNPJ.
        Assert.Equal($"Host=localhost;Port=5432;Username=postgres;Password=CHANGE_ME;Database={cnpj};Include Error Detail=true", empresa.ConnectionString);
        Assert.Equal((cnpj, TipoPessoa.pJuridica), (empresa.Pessoa.CPFCNPJ, empresa.Pessoa.FisJur));
        var user = await NoBanco(c => c.Users.SingleAsync(u => u.Email == $"e{cnpj}@loja.test"));
        // UsuariosEmpresas keeps the user id as a Guid while Identity keeps it as a string, hence
        // the parse.
        Assert.True(await NoBanco(c => c.UsuariosEmpresas.AnyAsync(u => u.EmpresaId == id && u.UsuarioId == Guid.Parse(user.Id))));
        var codigo = await NoBanco(c => c.UserTokens.Where(t => t.UserId == user.Id && t.Name == "ValidationCode").Select(t => t.Value).SingleAsync());
        var eml = Directory.GetFiles(ApiFactory.EmailDir, "*.eml").Select(File.ReadAllText).Single(t => t.Contains($"To: \"e{cnpj}@loja.test\""));
        // The mailed body is base64 and must carry exactly the ValidationCode token stored for
        // this user.
        Assert.Equal($"Seu código de validação é: {codigo}", Encoding.UTF8.GetString(Convert.FromBase64String(eml.Split("\r\n\r\n", 2)[1])));

        // Reusing a CNPJ answers 401, and a confirmarSenha that differs from senha answers 400.
        Assert.Equal(HttpStatusCode.Unauthorized, (await Registrar(cnpj)).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await Registrar(NovoCnpj(), "Outra#123")).StatusCode);

        // A user that cannot be created (a short password) leaves no company behind.
        var fraca = NovoCnpj();
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.PostAsJsonAsync("/api/Empresas/registrar-empresa", new { cnpj = fraca, nome = "Loja Teste", email = $"e{fraca}@loja.test", senha = "1", confirmarSenha = "1" })).StatusCode);
        Assert.False(await NoBanco(c => c.Pessoas.AnyAsync(p => p.CPFCNPJ == fraca)));
    }

    [Fact]
    public async Task CadastrarFilial_BothRoutesAddABranchOfTheCompany_HeldCnpjGets401()
    {
        var (matriz, _) = await NovaEmpresa();
        var (cnpj1, cnpj2) = (NovoCnpj(), NovoCnpj());
        // Both routes take the same body and answer 201 for a new branch.
        Assert.Equal(HttpStatusCode.Created, (await _client.PostAsJsonAsync("/api/Empresas/cadastrar-filial", new { idEmpresa = matriz, cnpj = cnpj1, nome = "Filial" })).StatusCode);
        Assert.Equal(HttpStatusCode.Created, (await _client.PostAsJsonAsync("/api/Empresas", new { idEmpresa = matriz, cnpj = cnpj2, nome = "Filial" })).StatusCode);

        var filiais = await NoBanco(c => c.Empresas.Where(e => e.Pessoa.CPFCNPJ == cnpj1 || e.Pessoa.CPFCNPJ == cnpj2).ToListAsync());
        // Each new row is flagged as a branch and holds the head company's id in Matriz.
        Assert.Equal(2, filiais.Count(f => f.Filial && f.Matriz == matriz));
        Assert.Equal(HttpStatusCode.Unauthorized, (await _client.PostAsJsonAsync("/api/Empresas/cadastrar-filial", new { idEmpresa = matriz, cnpj = cnpj1, nome = "Filial" })).StatusCode);
    }

    [Fact]
    public async Task ListAndGet_AnswerIeAndImUnderTheirOwnNames_WithTheAddressesAndAdministrator()
    {
        var (id, cnpj) = await NovaEmpresa();
        // Seeds IE, IM, an address with a new city and state, and an administrator directly in the
        // database. The count from SaveChangesAsync only gives the lambda a value to return.
        await NoBanco(async c =>
        {
            var empresa = await c.Empresas.FindAsync(id);
            (empresa!.IE, empresa.IM) = ("IE-1", "IM-1");
            var cidade = new Cidade { Nome = "Belém", UF = new UF { Sigla = "PA" } };
            c.Enderecos.Add(new Endereco { PessoaId = empresa.PessoaId, Logradouro = "Av Nazaré", Cidade = cidade });
            c.Add(new Empresa_Administrador { EmpresaId = id, Pessoa = new Pessoa { Nome = "Ana Administradora" } });
            return await c.SaveChangesAsync();
        });

        // The list holds every company, so the test picks its own by id.
        var lista = (await Json(await _client.GetAsync("/api/Empresas"))).EnumerateArray().Single(e => e.GetProperty("id").GetGuid() == id);
        Assert.Equal(("IE-1", "IM-1", cnpj), (S(lista, "ie"), S(lista, "im"), S(lista, "cpfcnpj")));
        // City and state come back as plain strings on each address, not as nested objects.
        Assert.Equal(("Belém", "PA"), (S(lista.GetProperty("enderecos")[0], "cidade"), S(lista.GetProperty("enderecos")[0], "uf")));
        Assert.Equal("Ana Administradora", S(lista.GetProperty("administradores")[0], "nome"));
        // GET by id answers an array, so its first element is read.
        var uma = (await Json(await _client.GetAsync($"/api/Empresas/{id}")))[0];
        Assert.Equal(("IE-1", "IM-1", "Av Nazaré"), (S(uma, "ie"), S(uma, "im"), S(uma.GetProperty("enderecos")[0], "logradouro")));
    }

    [Fact]
    public async Task Put_UpdatesTheStoredCompany_IdMismatchGets400_UnknownGets404()
    {
        var (id, cnpj) = await NovaEmpresa();
        // The body carries no connection string. The check below shows that the update keeps the
        // stored one.
        object Corpo(Guid i) => new { id = i, numero = 1, ie = "IE-2", im = "IM-2", site = "loja.test", aliqPIS = 1.65m, aliqCOFINS = 7.6m, ativo = true, administradores = Array.Empty<object>(), contadores = Array.Empty<object>(), enderecos = Array.Empty<object>() };
        Assert.Equal(HttpStatusCode.NoContent, (await _client.PutAsJsonAsync($"/api/Empresas/{id}", Corpo(id))).StatusCode);

        var empresa = await NoBanco(c => c.Empresas.SingleAsync(e => e.Id == id));
        Assert.Equal(("IE-2", "IM-2", "loja.test", 1.65m, 7.6m), (empresa.IE, empresa.IM, empresa.site, empresa.AliqPIS, empresa.AliqCOFINS));
        Assert.Contains($"Database={cnpj};", empresa.ConnectionString);
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.PutAsJsonAsync($"/api/Empresas/{id}", Corpo(Guid.NewGuid()))).StatusCode);
        var desconhecida = Guid.NewGuid();
        // Here the body id matches the route, so the id check passes and only the missing row
        // gives the 404.
        Assert.Equal(HttpStatusCode.NotFound, (await _client.PutAsJsonAsync($"/api/Empresas/{desconhecida}", Corpo(desconhecida))).StatusCode);
    }

    [Fact]
    public async Task Endereco_AddsThenUpdatesTheCompanysAddress_UnknownCompanyGets404_AnonymousGets401()
    {
        var (id, _) = await NovaEmpresa();
        // Without a token, the address route answers 401 even for an existing company.
        Assert.Equal(HttpStatusCode.Unauthorized, (await _client.PutAsJsonAsync("/api/Empresas/endereco", new { empresaId = id, logradouro = "Rua A" })).StatusCode);
        var (client, _) = await _factory.Entrar("usuario");
        // A body without an id creates the address, and the answer carries its id and the
        // company's pessoaId.
        var criado = await Json(await client.PutAsJsonAsync("/api/Empresas/endereco", new { empresaId = id, logradouro = "Rua A", endNum = "1" }));
        var enderecoId = criado.GetProperty("id").GetGuid();
        // Sending that id answers 201 and, as the check below shows, changes the same row instead
        // of adding a new one.
        Assert.Equal(HttpStatusCode.Created, (await client.PutAsJsonAsync("/api/Empresas/endereco", new { id = enderecoId, empresaId = id, logradouro = "Rua B", endNum = "2" })).StatusCode);

        var endereco = await NoBanco(c => c.Enderecos.SingleAsync(e => e.PessoaId == criado.GetProperty("pessoaId").GetGuid()));
        Assert.Equal((enderecoId, "Rua B"), (endereco.Id, endereco.Logradouro));
        Assert.Equal(HttpStatusCode.NotFound, (await client.PutAsJsonAsync("/api/Empresas/endereco", new { empresaId = Guid.NewGuid(), logradouro = "X" })).StatusCode);
    }

    [Fact]
    public async Task CertificadoDigital_StoresItOnTheCompanyOfTheCnpj_UnknownCnpjGets422()
    {
        var (id, cnpj) = await NovaEmpresa();
        var resposta = await _client.PutAsJsonAsync("/api/Empresas/certificado-digital", new { cpfcnpj = cnpj, senha = "1234", certificado64 = "AQID" });
        // The answer is an array that holds the company, matched here by id.
        Assert.Equal(id, (await Json(resposta))[0].GetProperty("id").GetGuid());

        var empresa = await NoBanco(c => c.Empresas.SingleAsync(e => e.Id == id));
        // Certificado holds the decoded bytes, which re-encode to the text that was sent. Senha is
        // stored as given.
        Assert.Equal(("AQID", "1234"), (Convert.ToBase64String(empresa.Certificado!), empresa.Senha));
        Assert.Equal(HttpStatusCode.UnprocessableEntity, (await _client.PutAsJsonAsync("/api/Empresas/certificado-digital", new { cpfcnpj = NovoCnpj(), certificado64 = "AQID" })).StatusCode);
    }

    [Fact]
    public async Task Logo_IsStoredForTheCompanysPersonAndAnswered_EmptyFileGets400()
    {
        var (id, _) = await NovaEmpresa();
        // The file goes in the multipart field arquivo, and an empty string makes an empty file.
        MultipartFormDataContent Arquivo(string conteudo) => new() { { new StringContent(conteudo), "arquivo", "logo.png" } };
        Assert.Equal(HttpStatusCode.Created, (await _client.PostAsync($"/api/Empresas/logo?id={id}", Arquivo("logo"))).StatusCode);

        var logos = await Json(await _client.GetAsync($"/api/Empresas/logo/{id}"));
        // documento comes back as base64 of the stored bytes.
        Assert.Equal("logo", Encoding.UTF8.GetString(logos[0].GetProperty("documento").GetBytesFromBase64()));
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.PostAsync($"/api/Empresas/logo?id={id}", Arquivo(""))).StatusCode);
    }

    [Fact]
    public async Task Delete_RemovesTheCompany_UnknownGets404()
    {
        // The company comes from the shared helper of ProdutosEstoqueTests. The second delete
        // answering 404 shows that the row is gone.
        var id = await ProdutosEstoqueTests.Empresa(_factory);
        Assert.Equal(HttpStatusCode.NoContent, (await _client.DeleteAsync($"/api/Empresas/{id}")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync($"/api/Empresas/{id}")).StatusCode);
    }
}
