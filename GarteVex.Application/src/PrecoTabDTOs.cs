/*
 * Read shape of a price row: the same cost, tax, margin and price fields as PrecoTabDTOe, plus
 * Tabela and Produto as strings beside their ids.
 */
using GarteVex.Application.DTOs.Interfaces;
using System;
using System.Text.Json.Serialization;

namespace GarteVex.Application.DTOs
{
    public class PrecoTabDTOs : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid TabPrecoId { get; set; }     // Chave estrangeira para TabPreco
        /// <summary>
        /// Tabela and Produto are plain nullable strings next to TabPrecoId and ProdutoId, and
        /// nothing here checks that they match those ids.
        /// </summary>
        public string? Tabela { get; set; }
        public Guid ProdutoId { get; set; }  // Chave estrangeira para Produto
        public string? Produto { get; set; }
        /// <summary>
        /// Nullable cost parts keep a missing value distinct from zero. TipoMargem is a decimal,
        /// just like vMargem.
        /// </summary>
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
        /// The non-nullable prices default to 0 when not assigned.
        /// </summary>
        public decimal PrecoFinal { get; set; }
        public decimal PrecoPromo { get; set; }

        public bool PromoPercent { get; }

        public decimal ValorPercent { get; }
    }
}
