/*
 * Input carrying a company's CNPJ, IE and name with a contact's name, email and phone, plus a
 * password and its confirmation. Nothing here checks that the two password fields match.
 */
namespace GarteVex.Application.DTOs.Empresa
{
    public class EmpresaDTOe
    {
        public Guid Id { get; set; }
        public string? CNPJ { get; set; }
        public string? IE { get; set; }
        public string? Empresa { get; set; }
        public string? Nome { get; set; }
        public string? Email { get; set; }
        public string? Senha { get; set; }
        public string? ConfirmarSenha { get; set; }
        public string? Telefone { get; set; }
    }
}
