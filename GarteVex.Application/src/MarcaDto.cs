/*
 * Holds Id, Numero and Nome. Ativo is nullable and starts true.
 */
using System;

namespace GarteVex.Application.DTOs
{
    public class MarcaDto
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? Nome { get; set; }
        public bool? Ativo { get; set; } = true;
    }
}
