/*
 * Adds Id and Numero to the same fields as BancoCsvImportDto. Ativo and Sincronizado are nullable
 * bools that start true, so they are null only if null is explicitly assigned.
 */
using System;

namespace GarteVex.Application.DTOs
{
    public class BancoDto
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? CodBan { get; set; }
        public string? Nome { get; set; }
        public string? Site { get; set; }
        public bool? Ativo { get; set; } = true;
        public bool? Sincronizado { get; set; } = true;
    }
}
