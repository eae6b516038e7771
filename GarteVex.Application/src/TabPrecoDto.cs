/*
 * Holds one record as plain properties: a Guid key, a number, links through IdFilial and
 * IdProduto, nullable decimal amounts and a non-nullable PrecoFinal, with no logic or checks of
 * its own.
 */
using GarteVex.Application.DTOs.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace GarteVex.Application.DTOs
{
    public class TabPrecoDto : IEntityDTO
    {
        public Guid Id { get; set; }

        public int Numero { get; set; }

        public Guid IdFilial { get; set; }

        public Guid IdProduto { get; set; }

        /// <summary>
        /// From here through vMargem every decimal is nullable, so null stays distinct from zero,
        /// and callers must handle null before doing arithmetic.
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
        /// Unlike the fields above, PrecoFinal cannot be null, so an unset value reads as 0.
        /// </summary>
        public decimal PrecoFinal { get; set; }

    }
}
