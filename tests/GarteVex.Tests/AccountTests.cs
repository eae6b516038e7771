extern alias servidor;

using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Web;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models;
using GarteVex.Domain.Models.Geral;

namespace GarteVex.Tests;

/// <summary>
/// Joining the "api" collection makes all its classes share one ApiFactory, one database and one
/// pickup directory, and xUnit runs those classes one after another.
/// </summary>
[Collection("api")]
public class AccountTests
{
    private const string Senha = "Senha#123";
    private readonly ApiFactory _factory;

    public AccountTests(ApiFactory factory) => _factory = factory;

    /// <summary>
    /// A fresh GUID in each address keeps every test's user and e-mail file apart in the shared
    /// database and pickup directory.
    /// </summary>
    private static string NovoEmail() => $"u{Guid.NewGuid():N}@loja.test";

    private static Task<HttpResponseMessage> NovaConta(HttpClient client, string email) =>
        client.PostAsJsonAsync("/api/Home/nova-conta", new { name = "Ana", email, password = Senha, confirmPassword = Senha });

    private static Task<HttpResponseMessage> Login(HttpClient client, string email, string senha) =>
        client.PostAsJsonAsync("/api/Home/login", new { email, password = senha });

    // The link of the confirmation e-mail that ServicoEmail wrote to the pickup directory (body in base64).
    private static string LinkDoEmail(string email)
    {
        // Single requires exactly one message that quotes this recipient. The fresh address from
        // NovoEmail makes that hold; a second message to the same address would throw.
        var eml = Directory.GetFiles(ApiFactory.EmailDir, "*.eml").Select(File.ReadAllText).Single(t => t.Contains($"To: \"{email}\""));
        // Splitting at the first blank line separates headers from body, so the base64 check below
        // looks only at the headers.
        var partes = eml.Split("\r\n\r\n", 2);
        var corpo = partes[0].Contains("Content-Transfer-Encoding: base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(partes[1])) : partes[1];
        // Takes the first href and undoes HTML escaping, so an &amp; between query parameters
        // becomes & again.
        return HttpUtility.HtmlDecode(Regex.Match(corpo, "href=\"([^\"]+)\"").Groups[1].Value);
    }

    // A confirmed user holding the role, signed in with the token that login answers.
    private async Task<(HttpClient client, string email)> Entrar(string? role)
    {
        var client = _factory.CreateClient();
        var email = NovoEmail();
        (await NovaConta(client, email)).EnsureSuccessStatusCode();
        (await client.GetAsync(new Uri(LinkDoEmail(email)).PathAndQuery)).EnsureSuccessStatusCode();
        // The role is granted straight through UserManager before login, because the roles a login
        // answers are the ones the user holds at that moment.
        if (role != null)
        {
            using var scope = _factory.Services.CreateScope();
            var users = scope.ServiceProvider.GetRequiredService<UserManager<User>>();
            await users.AddToRoleAsync((await users.FindByEmailAsync(email))!, role);
        }
        var resposta = await Login(client, email, Senha);
        var token = JsonDocument.Parse(await resposta.Content.ReadAsStringAsync()).RootElement.GetProperty("token").GetProperty("accessToken").GetString();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return (client, email);
    }

    [Fact]
    public async Task NovaConta_SendsEmailWhoseLinkConfirmsTheAccount()
    {
        var client = _factory.CreateClient();
        var email = NovoEmail();
        Assert.Equal(HttpStatusCode.OK, (await NovaConta(client, email)).StatusCode);
        var link = new Uri(LinkDoEmail(email));
        Assert.Equal("/api/Home/confirmar-conta", link.AbsolutePath);
        // Before confirmation, the login answers this message instead of a token.
        Assert.Equal("Usuário bloqueado. Confirme sua Conta.", await (await Login(client, email, Senha)).Content.ReadAsStringAsync());

        Assert.Contains("\"succeeded\":true", await client.GetStringAsync(link.PathAndQuery));
        Assert.Equal(HttpStatusCode.OK, (await Login(client, email, Senha)).StatusCode);

        // A request naming another host is refused before any link is written.
        var outro = NovoEmail();
        client.DefaultRequestHeaders.Host = "outro-host.test";
        Assert.Equal(HttpStatusCode.BadRequest, (await NovaConta(client, outro)).StatusCode);
        Assert.DoesNotContain(Directory.GetFiles(ApiFactory.EmailDir, "*.eml"), f => File.ReadAllText(f).Contains(outro));
    }

    // testar-email goes out through the SendGrid package to the stand-in, started on a free port.
    [Fact]
    public async Task TestarEmail_SendsThroughTheSendGridStandIn()
    {
        var pasta = Path.Combine(Path.GetTempPath(), ApiFactory.Banco + "-sendgrid");
        // Each run starts from an empty folder, so the Single below sees only this test's message.
        if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
        await using var sendGrid = new WebApplicationFactory<servidor::Program>().WithWebHostBuilder(b => b.UseSetting("PickupDirectory", pasta));
        // With port 0, Kestrel picks a free port. The base address of the started server is then
        // written into the running API's configuration as Email:SendGridHost.
        sendGrid.UseKestrel(0);
        sendGrid.StartServer();
        _factory.Services.GetRequiredService<IConfiguration>()["Email:SendGridHost"] = sendGrid.CreateClient().BaseAddress!.ToString().TrimEnd('/');

        var resposta = await _factory.CreateClient().PostAsync("/api/Home/testar-email", null);
        Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
        Assert.Contains("\"statusCode\":202,\"isSuccessStatusCode\":true", await resposta.Content.ReadAsStringAsync());
        var eml = File.ReadAllText(Directory.GetFiles(pasta, "*.eml").Single());
        Assert.Contains("To: \"Example User\" <destinatario@mail.example>", eml);
        Assert.Contains("Subject: Sending with SendGrid is Fun", eml);
        Assert.Contains("<strong>and easy to do anywhere, even with C#</strong>", eml);
    }

    [Fact]
    public async Task Login_AnswersGerarJwtToken_WithTheRoleAndItsPermissions()
    {
        var (client, email) = await Entrar("gerente");
        var resposta = await (await Login(client, email, Senha)).Content.ReadAsStringAsync();
        // A JWT begins with "ey" because its header is base64url-encoded JSON that starts with {".
        Assert.Contains("\"accessToken\":\"ey", resposta);
        Assert.Contains("{\"value\":\"gerente\",\"type\":\"role\"}", resposta);
        Assert.Contains("{\"value\":\"create\",\"type\":\"permission\"}", resposta);
        // gerente carries create but not delete, which the Permissions test below also relies on.
        Assert.DoesNotContain("\"delete\"", resposta);
    }

    [Fact]
    public async Task Errors_DuplicateEmail_InvalidModel_UnknownUser_WrongPassword()
    {
        var (client, email) = await Entrar(null);
        // Entrar has already registered this address, so a second registration fails with
        // Identity's DuplicateUserName error.
        Assert.Contains("DuplicateUserName", await (await NovaConta(client, email)).Content.ReadAsStringAsync());
        var invalido = await client.PostAsJsonAsync("/api/Home/nova-conta", new { name = "Ana", email = "nao-e-email", password = Senha, confirmPassword = "outra" });
        Assert.Equal(HttpStatusCode.BadRequest, invalido.StatusCode);
        // A userId that no user holds answers 404.
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/api/Home/confirmar-conta?userId=nao-existe&code=x")).StatusCode);
        Assert.Equal("Usuário ou senha incorretos.", await (await Login(client, email, "Errada#1")).Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task IdentityChecks_NameIsEmail_RolesAdmitOnlyTheirOwn()
    {
        var anonimo = _factory.CreateClient();
        Assert.Equal("Anônimo", await anonimo.GetStringAsync("/api/Home/anonymous"));
        Assert.Equal(HttpStatusCode.Unauthorized, (await anonimo.GetAsync("/api/Home/authenticated")).StatusCode);

        // usuario passes the shared admin-gerente-usuario gate but not the gerente one, while
        // vendedor is refused by the shared gate.
        var (usuario, email) = await Entrar("usuario");
        Assert.Equal($"Autenticado - {email}", await usuario.GetStringAsync("/api/Home/authenticated"));
        Assert.Contains($"\"userName\":\"{email}\"", await usuario.GetStringAsync("/api/Home/all-authenticated"));
        Assert.Equal(HttpStatusCode.OK, (await usuario.GetAsync("/api/Home/admin-gerente-usuario")).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await usuario.GetAsync("/api/Home/gerente")).StatusCode);

        var (admin, _) = await Entrar("admin");
        Assert.Equal("Admin", await admin.GetStringAsync("/api/Home/admin"));
        var (vendedor, _) = await Entrar("vendedor");
        Assert.Equal(HttpStatusCode.Forbidden, (await vendedor.GetAsync("/api/Home/admin-gerente-usuario")).StatusCode);
    }

    [Fact]
    public async Task Permissions_DeleteAndImportarCSV_FollowTheRolesPermissionClaims()
    {
        var cor = new Cor { Id = Guid.NewGuid(), Numero = 1, Nome = "Azul" };
        using (var scope = _factory.Services.CreateScope())
        {
            // The color is seeded directly through EFContext in its own scope, so the deletes
            // below target a row that exists.
            var context = scope.ServiceProvider.GetRequiredService<EFContext>();
            context.Add(cor);
            await context.SaveChangesAsync();
        }
        var (gerente, _) = await Entrar("gerente");
        var (admin, _) = await Entrar("admin");
        // The gerente attempt must come first: once admin has deleted the row, a refusal could no
        // longer be told apart from a missing row.
        Assert.Equal(HttpStatusCode.Forbidden, (await gerente.DeleteAsync($"/api/Cores/{cor.Id}")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await admin.DeleteAsync($"/api/Cores/{cor.Id}")).StatusCode);

        // A local function builds new multipart content for each request, so one instance is never
        // sent twice.
        MultipartFormDataContent Csv() => new() { { new StringContent($"Id,Numero,CodBan,Nome,Site,Ativo,Sincronizado\n{Guid.Empty},0,341,Banco Teste,,true,true\n"), "file", "bancos.csv" } };
        var (vendedor, _) = await Entrar("vendedor");
        Assert.Equal(HttpStatusCode.Forbidden, (await vendedor.PostAsync("/api/Bancos/ImportarCSV", Csv())).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await gerente.PostAsync("/api/Bancos/ImportarCSV", Csv())).StatusCode);
    }
}
