/*
 * Role name constants; nameof makes each value equal its identifier, so admin is the string
 * "admin".
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Enums
{

    public static class Roles
    {
        public const string admin = nameof(admin);
        public const string gerente = nameof(gerente);
        public const string vendedor = nameof(vendedor);
        public const string usuario = nameof(usuario);
    }
}
