using System;

namespace GarteVex.Application.DTOs
{
    /// <summary>
    /// One company linked to a user.
    /// </summary>
    public class UsuarioEmpresaDTO
    {
        // Identificador único (GUID) para controle das empresas associadas ao usuário
        public Guid EmpresaId { get; set; }
        /// <summary>
        /// CNPJ and Fantasia are nullable, so the link can hold only EmpresaId.
        /// </summary>
        public string? CNPJ { get; set; }
        public string? Fantasia { get; set; }
        // Data de criação do registro
        public DateTimeOffset Data {get; set; } = DateTimeOffset.UtcNow;
    }
}
