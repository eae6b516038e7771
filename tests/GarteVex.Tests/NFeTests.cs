/*
 * Integration tests for the /v1/NFe routes and the /DataBase page. They post files, forms and JSON
 * through the factory client and seed companies and sales straight into the EFContext through
 * NoBanco. Several tests only check that a route answers with the right content type or text. The
 * status test depends on the order of its steps: it sets NFe:EmpresaId in the shared configuration
 * and calls configurar before statussefaz succeeds.
 */
using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Financeiro;
using GarteVex.Domain.Models.Transacao;

namespace GarteVex.Tests;

[Collection("api")]
public class NFeTests
{
    /// <summary>
    /// This key is reused across several routes, and the tests look for it in the answers.
    /// </summary>
    private const string Chave = "15240112345678000190650010000001231000001234";
    private readonly ApiFactory _factory;
    private readonly HttpClient _client;

    public NFeTests(ApiFactory factory) => (_factory, _client) = (factory, factory.CreateClient());

    /// <summary>
    /// The action is awaited inside the using block, so the scope and its context stay alive until
    /// the action's task completes.
    /// </summary>
    private async Task<T> NoBanco<T>(Func<EFContext, Task<T>> acao)
    {
        using var scope = _factory.Services.CreateScope();
        return await acao(scope.ServiceProvider.GetRequiredService<EFContext>());
    }

    /// <summary>
    /// The caller chooses the id. Without a certificate and password, the company is stored with
    /// both left null.
    /// </summary>
    private Task<Guid> NovaEmpresa(Guid id, byte[]? certificado = null, string? senha = null) => NoBanco(async c =>
    {
        c.Empresas.Add(new Empresa { Id = id, ConnectionString = "", Certificado = certificado, Senha = senha, Pessoa = new Pessoa { Nome = "Loja Teste" } });
        await c.SaveChangesAsync();
        return id;
    });

    /// <summary>
    /// Builds a multipart body with one part, named "xmlNFe", that carries the given text under the
    /// given file name.
    /// </summary>
    private static MultipartFormDataContent Arquivo(string nome, string conteudo) =>
        new() { { new StringContent(conteudo), "xmlNFe", nome } };

    [Fact]
    public async Task PdfXml_PrintsTheLoadedNFe_AndNonXmlGets400()
    {
        // A minimal NFe with the portal namespace, an Id made of "NFe" plus the key, and number
        // 123.
        var xml = $"<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe Id=\"NFe{Chave}\"><ide><nNF>123</nNF></ide></infNFe></NFe>";
        var resposta = await _client.PostAsync("/v1/NFe/pdfxml", Arquivo("nota.xml", xml));

        Assert.Equal("application/pdf", resposta.Content.Headers.ContentType?.MediaType);
        // The printed document is expected to name both the key and the number read from the XML.
        Assert.Contains($"NFe chave {Chave}, numero 123", await resposta.Content.ReadAsStringAsync());
        // The content is the same XML, and only the file name changes to .txt, so the 400 comes
        // from the name alone.
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.PostAsync("/v1/NFe/pdfxml", Arquivo("nota.txt", xml))).StatusCode);
    }

    [Fact]
    public async Task PdfChave_AnswersAPdf()
    {
        var resposta = await _client.PostAsync($"/v1/NFe/pdfchave?chaveNFe={Chave}", null);
        Assert.Equal("application/pdf", resposta.Content.Headers.ContentType?.MediaType);
        // "%PDF" is the header that every PDF file begins with.
        Assert.StartsWith("%PDF", await resposta.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task StatusSefaz_422WithoutCompanyOrConfig_ThenAnswersWithTheCertificateConfiguredThroughConfigurar()
    {
        var semEmpresa = await _client.PostAsync("/v1/NFe/statussefaz", null);
        // At this point the configuration names no company, so the route answers 422 with a
        // certificate message.
        Assert.Equal(HttpStatusCode.UnprocessableEntity, semEmpresa.StatusCode);
        Assert.Contains("Não há certificado configurado", await semEmpresa.Content.ReadAsStringAsync());

        using var rsa = RSA.Create(2048);
        // A self-signed RSA certificate, valid for one day, is exported below as a PFX protected
        // by "senha".
        using var certificado = new CertificateRequest("CN=Loja Teste", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
            .CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddDays(1));
        // The company is the one that the NFe:EmpresaId setting names.
        var empresa = await NovaEmpresa(Guid.NewGuid(), certificado.Export(X509ContentType.Pfx, "senha"), "senha");
        // The setting is written into the running host's configuration and stays there for later
        // requests in the shared factory.
        _factory.Services.GetRequiredService<IConfiguration>()["NFe:EmpresaId"] = empresa.ToString();
        var semConfig = await _client.PostAsync("/v1/NFe/statussefaz", null);
        Assert.Equal(HttpStatusCode.UnprocessableEntity, semConfig.StatusCode);
        // The company now has a certificate but no stored NFe configuration, so the route still
        // answers 422, this time naming "Config.".
        Assert.Contains("Config.", await semConfig.Content.ReadAsStringAsync());

        (await _client.PostAsJsonAsync("/v1/NFe/configurar", new { EmpresaId = empresa, PathPDF = "/tmp" })).EnsureSuccessStatusCode();
        var status = await _client.PostAsync("/v1/NFe/statussefaz", null);

        Assert.Equal(HttpStatusCode.OK, status.StatusCode);
        // The answer reports the certificate's serial number, which shows that the route loaded
        // the stored PFX with the stored password.
        Assert.Contains($"NumeroSerie={certificado.SerialNumber}", await status.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Enviar_StoresTheFormConfigForItsCompany()
    {
        var empresa = await NovaEmpresa(Guid.NewGuid());
        // The fields are sent form-url-encoded.
        var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["EmpresaId"] = empresa.ToString(), ["NomeDocumento"] = "danfe.pdf", ["MostraSetup"] = "true" });
        (await _client.PostAsync("/v1/NFe/enviar", form)).EnsureSuccessStatusCode();

        // SingleAsync also proves that exactly one configuration row exists for this new company.
        var config = await NoBanco(c => c.ConfigNFe.SingleAsync(m => m.EmpresaId == empresa));
        Assert.True(config.MostraSetup && config.NomeDocumento == "danfe.pdf");
    }

    [Fact]
    public async Task BuscarCancelarCorrecao_AnswerAsWritten()
    {
        // buscar is expected to echo the serie that was sent.
        Assert.Contains("\"serie\":3", await (await _client.PostAsJsonAsync("/v1/NFe/buscar", new { serie = 3 })).Content.ReadAsStringAsync());
        Assert.Contains($"NFe {Chave} foi cancelada", await (await _client.PostAsJsonAsync("/v1/NFe/cancelar", new { chave = Chave })).Content.ReadAsStringAsync());
        Assert.Contains($"NFe {Chave} foi corrigida", await (await _client.PostAsJsonAsync("/v1/NFe/correcao", new { chave = Chave })).Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Consultar_AnswersTheSaleByKey_BlankGets400_UnknownGets404()
    {
        var empresa = await NovaEmpresa(Guid.NewGuid());
        // A GUID in "N" format gives a key that no other row holds.
        var chave = Guid.NewGuid().ToString("N");
        await NoBanco(c =>
        {
            // The register points to a random user id, not to a stored user.
            var caixa = new Caixa { EmpresaId = empresa, UsuarioId = Guid.NewGuid() };
            // The sale, its new register and its new person are added together and saved in one
            // call.
            c.Vendas.Add(new Venda { EmpresaId = empresa, Caixa = caixa, Pessoa = new Pessoa { Nome = "Cliente" }, Chave = chave });
            return c.SaveChangesAsync();
        });

        Assert.Contains($"\"chave\":\"{chave}\"", await _client.GetStringAsync($"/v1/NFe/consultar?chave={chave}"));
        // A key that is only a space (%20) counts as blank and gets 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.GetAsync("/v1/NFe/consultar?chave=%20")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync("/v1/NFe/consultar?chave=desconhecida")).StatusCode);
    }

    [Fact]
    public async Task DownloadDfe_AnswersTheXmlFileAsWritten()
    {
        var resposta = await _client.GetAsync($"/v1/NFe/downloaddfe/{Chave}");
        // The downloaded DFe is answered as an XML file.
        Assert.Equal("application/xml", resposta.Content.Headers.ContentType?.MediaType);
        Assert.Contains("DownloadDFe", await resposta.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task DataBasePage_Opens()
    {
        var resposta = await _client.GetAsync("/DataBase");
        Assert.Equal("text/html", resposta.Content.Headers.ContentType?.MediaType);
        Assert.Contains("<h1>GarteVex</h1>", await resposta.Content.ReadAsStringAsync());
    }
}
