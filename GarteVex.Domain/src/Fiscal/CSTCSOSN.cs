/*
 * Code-and-name lookup row; Excluido is nullable with no default, so new rows start with it null
 * rather than false.
 */
using System;

namespace GarteVex.Domain.Models.Fiscal
{
    public class CSTCSOSN : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? Codigo { get; set; }
        public string? Nome { get; set; }
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; } // Excluído
        public bool Sincronizado { get; set; } // Atualizado
    }
}
