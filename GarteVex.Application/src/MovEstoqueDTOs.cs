/*
 * Records one Quantidade of ProdutoId moving at LocalEstoqueId, with the domain Produto and
 * LocalEstoque entities attached and an optional IdOrigem.
 */
using GarteVex.Application.DTOs.Interfaces;
using GarteVex.Domain.Models.Enums;
using GarteVex.Domain.Models.Produtos;
using System;
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Application.DTOs
{
    public class MovEstoqueDTOs : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid ProdutoId { get; set; }          // Chave estrangeira para Produto
        /// <summary>
        /// Spelled out in full because, inside GarteVex.Application.DTOs, the bare name Produto
        /// resolves to the GarteVex.Application.DTOs.Produto namespace rather than the domain
        /// class.
        /// </summary>
        public GarteVex.Domain.Models.Produtos.Produto? Produto { get; set; }
        public Guid LocalEstoqueId { get; set; }     // Chave estrangeira para LocalEstoque
        public LocalEstoque? LocalEstoque { get; set; }
        public decimal Quantidade { get; set; }
        public TipoMovimento TipoMov { get; set; }       //    S=Saída  E=Entrada
        public TipoOperacao TipoOperacao { get; set; }   //    V=Venda  C=Compra  I=Inventario  D=ProdDev  B=Beneficiamento  R=Revenda  E=Estoque
        /// <summary>
        /// Nullable, so a movement with no source record leaves it null.
        /// </summary>
        public Guid? IdOrigem { get; set; }
        [MaxLength(30)]
        public string? Documento { get; set; }
        /// <summary>
        /// NumVda starts at 0, and DataMov takes the creation instant in UTC.
        /// </summary>
        public long NumVda { get; set; } = 0;
        public DateTimeOffset DataMov { get; set; } = DateTimeOffset.UtcNow;
    }
}
