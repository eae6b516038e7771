/*
 * Holds a nullable Id, Numero, Nome and Sigla, and a non-nullable int IBGE. Ativo is nullable and
 * starts true.
 */
using System;

namespace GarteVex.Application.DTOs
{
    public class UFDto
    {
        public Guid? Id { get; set; }
        public int? Numero { get; set; }
        public string? Nome { get; set; }
        public string? Sigla { get; set; }
        public int IBGE { get; set; }
        public bool? Ativo { get; set; } = true;
    }
}
