using System;

namespace GarteVex.Domain.Models.Produtos
{
    /// <summary>
    /// Price of one product in one price table, with its cost and tax components.
    /// </summary>
    public class PrecoTab : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// No uniqueness is enforced here for a product within one price table.
        /// </summary>
        public Guid TabPrecoId { get; set; }
        public virtual TabPreco? TabPreco { get; set; }
        public Guid ProdutoId { get; set; }
        public virtual Produto? Produto { get; set; }
        public decimal? vCompra { get; set; }
        public decimal? vEmbalagem { get; set; }
        public decimal? vOutros { get; set; }
        public decimal? vFrete { get; set; }
        public decimal? vSeguro { get; set; }
        public decimal? vImpostos { get; set; }
        public decimal? pIPI { get; set; }
        public decimal? pICMS { get; set; }
        public decimal? pPIS { get; set; }
        public decimal? pCOFINS { get; set; }
        public decimal? vST { get; set; }
        public decimal? TipoMargem { get; set; }
        public decimal? vMargem { get; set; }
        /// <summary>
        /// PrecoFinal and PrecoPromo are non-nullable, unlike the parts above, and nothing here
        /// derives them from those parts.
        /// </summary>
        public decimal PrecoFinal { get; set; }
        public decimal PrecoPromo { get; set; }
    }
}
