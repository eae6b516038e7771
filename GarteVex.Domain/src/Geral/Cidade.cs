using System;

namespace GarteVex.Domain.Models.Geral
{
    /// <summary>
    /// City with its IBGE code, belonging to one UF.
    /// </summary>
    public class Cidade : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string Nome { get; set; }
        public int IBGE { get; set; }
        public Guid UFId { get; set; }
        public virtual UF? UF { get; set; }
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool? Sincronizado { get; set; }
    }
}
