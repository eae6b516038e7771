using System;

namespace GarteVex.Domain.Models.Produtos
{
    /// <summary>
    /// Merchandise origin code used in a product's tax status.
    /// </summary>
    public class CSTOrigem : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? Origem { get; set; }
        public bool? Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool? Sincronizado { get; set; }
    }
}
