/*
 * VendaDTO carries a sale header with its totals and its items as domain VendaItem objects.
 * VendaDTOe holds only EmpresaId and ClienteId.
 */
using GarteVex.Domain.Models.Enums;
using GarteVex.Domain.Models.Transacao;
using System;
using System.Collections.Generic;
namespace GarteVex.Application.DTOs.Venda
{
    public class VendaDTO
    {
        public Guid Id { get; set; }
        public Guid EmpresaId { get; set; }
        public Guid CaixaId { get; set; }
        public Guid PessoaId { get; set; }
        public Int64 NumPreVda { get; set; }
        public Int64 NumVda { get; set; }
        /// <summary>
        /// Emissao is a nullable string while Entrega is a DateTimeOffset, so no date parsing
        /// applies to Emissao here.
        /// </summary>
        public string? Emissao { get; set; }
        public DateTimeOffset Entrega { get; set; }
        public EstadoTransacao Status { get; set; }
        public int CFOP { get; set; }
        public int FinNFe { get; set; }
        public int tpAmb { get; set; }
        public int indFinal { get; set; }
        public int indPres { get; set; }
        /// <summary>
        /// TotalProdutos, Desconto and TotalFinal are stored separately, and nothing here derives
        /// TotalFinal from the other two.
        /// </summary>
        public decimal TotalProdutos { get; set; }
        public decimal Desconto { get; set; }
        public decimal TotalFinal { get; set; }
        public ICollection<VendaItem> ItensVda { get; set; }
    }
    public class VendaDTOe
    {
        public Guid EmpresaId { get; set; }
        public Guid ClienteId { get; set; }
    }
}
