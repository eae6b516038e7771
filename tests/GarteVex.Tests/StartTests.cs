/*
 * Checks the API host's start-up behaviour. After the first start it expects seeded tax tables and
 * roles. It then expects a second ApiFactory start to leave those counts unchanged. It also covers
 * error answers outside Development, the Swagger UI with one document per group, and OData on a
 * seeded table. Contagem reads everything through a fresh scope, so both hosts are compared by the
 * same values.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using GarteVex.DataContext.Context;

namespace GarteVex.Tests;

[Collection("api")]
public class StartTests
{
    private readonly ApiFactory _factory;

    public StartTests(ApiFactory factory) => _factory = factory;

    /// <summary>
    /// Returns row counts of the seeded tax tables and one roles string. Each role is written as
    /// name:permissions with its permission claims sorted, e.g. usuario:read, and the roles are
    /// joined by spaces in name order so the result compares exactly.
    /// </summary>
    private static async Task<(int cofins, int csosn, int icms, int ipi, int pis, int cest, string roles)> Contagem(IServiceProvider services)
    {
        using var scope = services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<EFContext>();
        var roles = await context.Roles
            .Select(r => r.Name + ":" + string.Join(",", context.RoleClaims.Where(c => c.RoleId == r.Id && c.ClaimType == "permission").OrderBy(c => c.ClaimValue).Select(c => c.ClaimValue)))
            .ToListAsync();
        return (await context.CSTCOFINS.CountAsync(), await context.CSTCSOSN.CountAsync(), await context.CSTICMS.CountAsync(),
            await context.CSTIPI.CountAsync(), await context.CSTPIS.CountAsync(), await context.CEST.CountAsync(),
            string.Join(" ", roles.OrderBy(r => r)));
    }

    [Fact]
    public async Task Start_CreatesSchemaSeedsAndRoles_AndSecondStartChangesNothing()
    {
        var primeira = await Contagem(_factory.Services);

        Assert.True(primeira.cofins > 0 && primeira.csosn > 0 && primeira.icms > 0 && primeira.ipi > 0 && primeira.pis > 0);
        // Exactly one CEST row is seeded.
        Assert.Equal(1, primeira.cest);
        Assert.Equal("admin:create,delete,read,update gerente:create,read,update usuario:read vendedor:read,update", primeira.roles);

        // A second host must leave every count and the roles string equal to the first start, so
        // start-up seeding does not add rows again.
        using var segundaPartida = new ApiFactory();
        Assert.Equal(primeira, await Contagem(segundaPartida.Services));
    }

    [Fact]
    public async Task Error_OutsideDevelopment_AnswersAProblemWithoutTheExceptionsMessage()
    {
        // The random ufId matches no UF, so saving fails; in Production the 500 body must not
        // carry EF Core's exception message.
        using var producao = _factory.WithWebHostBuilder(b => b.UseEnvironment("Production"));
        var resposta = await producao.CreateClient().PostAsJsonAsync("/api/Cidades", new { nome = "Cidade", ibge = 1, ufId = Guid.NewGuid() });
        Assert.Equal(HttpStatusCode.InternalServerError, resposta.StatusCode);
        Assert.DoesNotContain("saving the entity changes", await resposta.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Swagger_OpensAndListsEachGroupDocument()
    {
        var client = _factory.CreateClient();
        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/swagger/index.html")).StatusCode);
        // index.js holds the Swagger UI configuration, with one URL per group document.
        var config = await client.GetStringAsync("/swagger/index.js");
        foreach (var grupo in new[] { "Autenticacao-v1", "Cadastro-Geral-v1", "Clientes-v1", "Empresa-v1", "Financeiro-v1", "Fiscal-v1", "Fornecedores-v1", "Mercadorias-v1", "Tributario-v1", "Vendas-v1" })
        {
            Assert.Contains($"/swagger/{grupo}/swagger.json", config);
            Assert.Contains("\"paths\"", await client.GetStringAsync($"/swagger/{grupo}/swagger.json"));
        }
    }

    [Fact]
    public async Task GetCSTCOFINS_AnswersSeededRows()
    {
        var client = _factory.CreateClient();
        // Filters on Codigo; the answer must hold code 01's description and no row with code 02.
        var resposta = await client.GetStringAsync("/api/CSTCOFINS?$filter=Codigo eq '01'");
        Assert.Contains("Operação Tributável com Alíquota Básica", resposta);
        Assert.DoesNotContain("\"codigo\":\"02\"", resposta);
    }
}
