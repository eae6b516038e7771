using System;

namespace GarteVex.Domain.Models.Geral
{
    /// <summary>
    /// Payment form with its tPag code and type.
    /// </summary>
    public class Forma : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string tPag { get; set; }
        public string Nome { get; set; }
        public int Tipo { get; set; }
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
}
