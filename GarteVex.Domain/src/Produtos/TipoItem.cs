using System;

namespace GarteVex.Domain.Models.Produtos
{
    /// <summary>
    /// Item type of a product, held as text.
    /// </summary>
    public class TipoItem : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? Tipo { get; set; }
    }
}
