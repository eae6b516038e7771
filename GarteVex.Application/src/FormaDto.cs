/*
 * Holds Id, Numero, tPag, Nome and an int Tipo. Ativo is a non-nullable bool that starts true.
 */
using System;

namespace GarteVex.Application.DTOs
{
    public class FormaDto
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? tPag { get; set; }
        public string? Nome { get; set; }
        public int Tipo { get; set; }
        public bool Ativo { get; set; } = true;
    }
}
