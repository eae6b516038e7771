/*
 * Lookup row pairing a Codigo with NCM text, a segment, an item and a description; NCM is a plain
 * string here, not a reference to the NCM entity.
 */
using System;

namespace GarteVex.Domain.Models.Fiscal
{
    public class CEST : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? Codigo { get; set; }
        public string? NCM { get; set; }
        public string? Segmento { get; set; }
        public string? Item { get; set; }
        public string? Descricao { get; set; }
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; } = false;
        public bool? Sincronizado { get; set; } = false;
    }
}
