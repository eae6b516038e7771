/*
 * Holds Id, Numero, tBand and Operadora. Ativo is a plain bool that starts true, so it can never
 * be null.
 */
using System;

namespace GarteVex.Application.DTOs
{
    public class BandeiraDto
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? tBand { get; set; }
        public string? Operadora { get; set; }
        public bool Ativo { get; set; } = true;
    }
}
