/*
 * Hosts the API for the tests on a PostgreSQL database of its own and a temp folder for mail
 * files. The connection string and the pickup folder reach the program through environment
 * variables set in the constructor, before the host is built. Entrar gives signed-in clients by
 * creating the user directly, which skips the e-mail link.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using GarteVex.Domain.Models;

namespace GarteVex.Tests;

/// <summary>
/// Runs the real program against its own PostgreSQL database (gartevex_tests, or the name in
/// GARTEVEX_TEST_DB), dropped once per test run so that the first start meets an empty database.
/// </summary>
public class ApiFactory : WebApplicationFactory<Program>
{
    public static readonly string Banco = Environment.GetEnvironmentVariable("GARTEVEX_TEST_DB") ?? "gartevex_tests";
    public static readonly string ConnectionString = $"Host=localhost;Port=5432;Username=postgres;Password=CHANGE_ME;Database={Banco};Include Error Detail=true";

    private static readonly Lazy<bool> BancoLimpo = new(() =>
    {
        // Connects to the postgres maintenance database, since PostgreSQL refuses to drop the
        // database a session is connected to. FORCE ends any other sessions on it.
        using var conexao = new NpgsqlConnection(ConnectionString.Replace($"Database={Banco}", "Database=postgres"));
        conexao.Open();
        using var comando = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{Banco}\" WITH (FORCE)", conexao);
        comando.ExecuteNonQuery();
        return true;
    });

    public ApiFactory()
    {
        // Reading Value runs the drop only for the first factory built in the process.
        _ = BancoLimpo.Value;
        // The host reads environment variables with __ as the key separator, so these become
        // ConnectionStrings:DefaultConnection and Email:PickupDirectory. They must be set before
        // Services or CreateClient first builds the host.
        Environment.SetEnvironmentVariable("ConnectionStrings__DefaultConnection", ConnectionString);
        Environment.SetEnvironmentVariable("Email__PickupDirectory", EmailDir);
    }

    public static string EmailDir { get; } = Path.Combine(Path.GetTempPath(), Banco + "-emails");

    /// <summary>
    /// A client signed in, through the login action, as a new confirmed user holding the role.
    /// </summary>
    public async Task<(HttpClient client, User user)> Entrar(string? role = "admin")
    {
        var email = $"u{Guid.NewGuid():N}@loja.test";
        // EmailConfirmed is set here so the login succeeds without following a confirmation link.
        var user = new User { UserName = email, Email = email, Nome = "Teste", EmailConfirmed = true };
        using (var scope = Services.CreateScope())
        {
            var users = scope.ServiceProvider.GetRequiredService<UserManager<User>>();
            await users.CreateAsync(user, "Senha#123");
            if (role != null) await users.AddToRoleAsync(user, role);
        }
        var client = CreateClient();
        var resposta = await client.PostAsJsonAsync("/api/Home/login", new { email, password = "Senha#123" });
        var token = JsonDocument.Parse(await resposta.Content.ReadAsStringAsync()).RootElement.GetProperty("token").GetProperty("accessToken").GetString();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return (client, user);
    }
}

/// <summary>
/// Ties the "api" name to one ApiFactory instance that every class in that collection shares.
/// </summary>
[CollectionDefinition("api")]
public class ApiCollection : ICollectionFixture<ApiFactory>
{
}
