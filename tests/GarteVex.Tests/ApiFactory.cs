using Microsoft.AspNetCore.Mvc.Testing;
using Npgsql;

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
        using var conexao = new NpgsqlConnection(ConnectionString.Replace($"Database={Banco}", "Database=postgres"));
        conexao.Open();
        using var comando = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{Banco}\" WITH (FORCE)", conexao);
        comando.ExecuteNonQuery();
        return true;
    });

    public ApiFactory()
    {
        _ = BancoLimpo.Value;
        Environment.SetEnvironmentVariable("ConnectionStrings__DefaultConnection", ConnectionString);
        Environment.SetEnvironmentVariable("Email__PickupDirectory", EmailDir);
    }

    public static string EmailDir { get; } = Path.Combine(Path.GetTempPath(), Banco + "-emails");
}

[CollectionDefinition("api")]
public class ApiCollection : ICollectionFixture<ApiFactory>
{
}
