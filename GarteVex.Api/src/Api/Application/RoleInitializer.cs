/*
 * Seeds four ASP.NET Core Identity roles and gives each a set of "permission" claims.
 * InitializeRoles takes a RoleManager from the service provider and walks the role list. It
 * creates each role only when it is missing, then calls AddCustomClaim once per permission for
 * that role. AddCustomClaim reloads the role by name and adds a claim only when none with that
 * value exists, so running this again leaves the stored roles and claims unchanged.
 */
using Microsoft.AspNetCore.Identity;
using System.Security.Claims;

namespace GarteVex.Api.Application
{
    public static class RoleInitializer
    {
        // método para inserir as roles na tabela AspNetRoles, caso ainda não existam
        // essas roles definem quem poderá realizar as operações CRUD no sistema
        public async static Task InitializeRoles(IServiceProvider serviceProvider)
        {
            // GetRequiredService throws if no RoleManager<IdentityRole> is registered, so Identity
            // must be set up before this runs.
            var roleManager = serviceProvider.GetRequiredService<RoleManager<IdentityRole>>();

            var roles = new List<IdentityRole>
            {
                new IdentityRole("admin"),
                new IdentityRole("gerente"),
                new IdentityRole("vendedor"),
                new IdentityRole("usuario")
            };

            foreach (var role in roles)
            {
                if (!await roleManager.RoleExistsAsync(role.Name))
                {
                    await roleManager.CreateAsync(role);
                }

                // Claims are assigned even when the role already existed, so missing permissions
                // are added to older roles. Admin gets all four, usuario only read.
                switch (role.Name)
                {
                    case "admin":
                        await AddCustomClaim(roleManager, role.Name, "create");
                        await AddCustomClaim(roleManager, role.Name, "read");
                        await AddCustomClaim(roleManager, role.Name, "update");
                        await AddCustomClaim(roleManager, role.Name, "delete");

                        break;
                    case "gerente":
                        await AddCustomClaim(roleManager, role.Name, "create");
                        await AddCustomClaim(roleManager, role.Name, "read");
                        await AddCustomClaim(roleManager, role.Name, "update");
                        break;
                    case "vendedor":
                        await AddCustomClaim(roleManager, role.Name, "read");
                        await AddCustomClaim(roleManager, role.Name, "update");
                        break;
                    case "usuario":
                        await AddCustomClaim(roleManager, role.Name, "read");
                        break;
                }
            }
        }

        private static async Task AddCustomClaim(RoleManager<IdentityRole> roleManager, string roleName, string claimValue)
        {
            // The role is fetched from the store because, for an existing role, the new
            // IdentityRole in the list does not match the stored record.
            var role = await roleManager.FindByNameAsync(roleName);
            var claims = await roleManager.GetClaimsAsync(role);
            // The match is on claim value only, so any claim with the value "read" counts as
            // present, whatever its type.
            var existingClaim = claims.FirstOrDefault(c => c.Value == claimValue);

            if (existingClaim == null)
            {
                await roleManager.AddClaimAsync(role, new Claim("permission", claimValue));
            }
        }
    }
}
