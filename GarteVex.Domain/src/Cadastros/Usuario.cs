/*
 * Extends the ASP.NET Core Identity user with an optional person and branch company; both flags
 * are nullable but start as true and false.
 */
using Microsoft.AspNetCore.Identity;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Domain.Models.Cadastros
{
    public class Usuario : IdentityUser
    {
        public Pessoa? Pessoa { get; set; }

        public Empresa? Filial { get; set; }

        public bool? Ativo { get; set; } = true;

        public bool? Sincronizado { get; set; } = false;
    }
}
