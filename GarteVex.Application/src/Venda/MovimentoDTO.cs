using GarteVex.Domain.Models.Enums;
using System;
using System.Text.Json.Serialization;

namespace GarteVex.Application.DTOs.Venda
{
    /// <summary>
    /// Input form of a movement type.
    /// </summary>
    public class MovimentoDTOe
    {
        public Guid EmpresaId { get; set; }
        public string? Nome { get; set; }
        public TipoMovimento TipoMovimento { get; set; }   // S ou E   Saída ou Entrada
        public TipoOperacao TipoOperacao { get; set; } //	V = venda
                                                       //	C = compra
                                                       //	I = inventario
                                                       //	D = produto devolvido
                                                       //	B = industrialização/beneficiamento
                                                       //	R = revenda
        public Guid? CFOPDentroId { get; set; }
        /// <summary>
        /// Both CFOP references are optional.
        /// </summary>
        public Guid? CFOPForaId { get; set; }
        public bool? MovEstoque { get; set; }  // Altera o estoque do produto EaC
        public string? Observacao { get; set; }
    }

    /// <summary>
    /// Output form of a movement type.
    /// </summary>
    public class MovimentoDTOs
    {
        public Guid Id { get; set; }
        public Guid EmpresaId { get; set; }
        public string? Nome { get; set; }
        public TipoMovimento TipoMovimento { get; set; }   // S ou E   Saída ou Entrada
        public TipoOperacao TipoOperacao { get; set; } //	V = venda
                                                       //	C = compra
                                                       //	I = inventario
                                                       //	D = produto devolvido
                                                       //	B = industrialização/beneficiamento
                                                       //	R = revenda
        public Guid? CFOPDentroId { get; set; }
        public Guid? CFOPForaId { get; set; }
        public bool? MovEstoque { get; set; }  // Altera o estoque do produto EaC
        public string? Observacao { get; set; }
        /// <summary>
        /// Ativo starts as true.
        /// </summary>
        public bool? Ativo { get; set; } = true;
    }
}
