/*
 * Lookup row for a CFOP code kept as an int, so it is compared numerically, with Excluido and
 * Sincronizado starting false.
 */
using System;

namespace GarteVex.Domain.Models.Fiscal
{
    public class CFOP : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public int Codigo { get; set; } // Código CFOP de 4 dígitos
        public string? Descricao { get; set; } // Descrição da CFOP
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; } = false;
        public bool? Sincronizado { get; set; } = false;
    }
}
