using System;
using System.ComponentModel.DataAnnotations;
using GarteVex.Domain.Models.Enums;

namespace GarteVex.Domain.Models.Produtos
{
    /// <summary>
    /// One stock movement of a product at a stock location.
    /// </summary>
    public class MovEstoque : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid ProdutoId { get; set; }
        public virtual Produto? Produto { get; set; }
        public Guid LocalEstoqueId { get; set; }
        public virtual LocalEstoque? LocalEstoque { get; set; }
        /// <summary>
        /// Nothing here requires Quantidade to be positive.
        /// </summary>
        public decimal Quantidade { get; set; }
        public TipoMovimento TipoMov { get; set; }
        public TipoOperacao TipoOperacao { get; set; }
        /// <summary>
        /// IdOrigem is a bare Guid with no navigation, so its target table is not fixed here.
        /// </summary>
        public Guid? IdOrigem { get; set; }
        [MaxLength(30)]
        public string? Documento { get; set; }
        public long NumVda { get; set; }
        public DateTimeOffset DataMov { get; set; } = DateTimeOffset.UtcNow;
    }
}
