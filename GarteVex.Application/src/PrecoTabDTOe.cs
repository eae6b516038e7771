/*
 * Price row that links a TabPrecoId to a ProdutoId, with nullable cost parts, tax rates and
 * margin, and non-nullable PrecoFinal and PrecoPromo. PrecoTabDTOs adds the table and product
 * names.
 */
using GarteVex.Application.DTOs.Interfaces;
using System;
using System.Text.Json.Serialization;

namespace GarteVex.Application.DTOs
{
    public class PrecoTabDTOe : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid TabPrecoId { get; set; }     // Chave estrangeira para TabPreco
        public Guid ProdutoId { get; set; }  // Chave estrangeira para Produto
        /// <summary>
        /// The cost and rate fields are nullable, so an absent value is null rather than 0. Nothing
        /// in this class combines them into PrecoFinal.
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
        /// PrecoFinal and PrecoPromo read 0 when never set.
        /// </summary>
        public decimal  PrecoFinal { get; set; }
        public decimal  PrecoPromo { get; set; }

        public bool  PromoPercent {get;}

        public decimal ValorPercent { get; }

    }
}
