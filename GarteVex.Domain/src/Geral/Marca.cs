using System;

namespace GarteVex.Domain.Models.Geral
{
    /// <summary>
    /// Product brand.
    /// </summary>
    public class Marca : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? Nome { get; set; }
        /// <summary>
        /// The status flags are nullable, so loaded rows may hold null instead of true or false.
        /// </summary>
        public bool? Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool? Sincronizado { get; set; }
    }
}
