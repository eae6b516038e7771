using Microsoft.AspNetCore.Identity;

namespace GarteVex.Domain.Models
{
    /// <summary>
    /// Identity user of the AspNetUsers table, with name, company, tax number, phone and image.
    /// </summary>
    public class User : IdentityUser
    {
        public string? Nome { get; set; }
        public string? Empresa { get; set; }
        public string? CNPJCPF { get; set; }
        public string? Telefone { get; set; }
        public byte[]? Imagem { get; set; }
    }
}
