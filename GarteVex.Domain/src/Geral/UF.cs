using System;

namespace GarteVex.Domain.Models.Geral
{
    /// <summary>
    /// Federal unit (state) with its abbreviation and IBGE code.
    /// </summary>
    public class UF : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? Nome { get; set; }
        public string? Sigla { get; set; }
        public int IBGE { get; set; }
        public bool? Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool? Sincronizado { get; set; }
    }
}
