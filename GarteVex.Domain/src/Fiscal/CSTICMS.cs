/*
 * Code-and-name lookup row with Codigo kept as text, so codes keep any leading zero; new rows
 * start active with Excluido null.
 */
using System;

namespace GarteVex.Domain.Models.Fiscal
{
    public class CSTICMS : IEntity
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
