using GarteVex.Domain.Models.Enums;
using System;
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Application.DTOs
{
    /// <summary>
    /// Input for a stock movement; Id, Numero and the date are not taken from the caller.
    /// </summary>
    public class MovEstoqueDTOe
    {
        public Guid ProdutoId { get; set; }          // Chave estrangeira para Produto
        public Guid LocalEstoqueId { get; set; }     // Chave estrangeira para LocalEstoque
        /// <summary>
        /// The direction comes from TipoMov; nothing here constrains the sign of Quantidade.
        /// </summary>
        public decimal Quantidade { get; set; }
        public TipoMovimento TipoMov { get; set; }       //    S=Saída  E=Entrada
        public TipoOperacao TipoOperacao { get; set; }   //    V=Venda  C=Compra  I=Inventario  D=ProdDev  B=Beneficiamento  R=Revenda  E=Estoque
        /// <summary>
        /// Documento is limited to 30 characters when validated.
        /// </summary>
        [MaxLength(30)]
        public string? Documento { get; set; }
    }
}
