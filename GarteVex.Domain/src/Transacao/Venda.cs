/*
 * Holds one sale as a plain entity: foreign-key Guids with their optional navigation properties,
 * several numbering fields, fiscal-document identifiers, and stored money and tax totals. Nothing
 * here computes or checks a value. TotalProdutos, TotalFinal and the tax totals are kept exactly
 * as they are set, so code that changes the VendaItem rows must bring them up to date itself.
 */
using System;
using System.Collections.Generic;
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Enums;
using GarteVex.Domain.Models.Financeiro;

namespace GarteVex.Domain.Models.Transacao
{
    /// <summary>
    /// Sale header for one company, cash session and customer, with its totals, fiscal fields,
    /// items and payments.
    /// </summary>
    public class Venda : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// EmpresaId is the key of the row that Filial holds. Like Caixa and Pessoa below, the
        /// virtual navigation stays null until it is loaded or set, while its Guid key is always
        /// present.
        /// </summary>
        public Guid EmpresaId { get; set; }
        public virtual Empresa? Filial { get; set; }
        public Guid CaixaId { get; set; }
        public virtual Caixa? Caixa { get; set; }
        public Guid PessoaId { get; set; }
        public virtual Pessoa? Pessoa { get; set; }
        /// <summary>
        /// NumPreVda, NumVda and NumNota are long numbers kept apart from the int Numero. Nothing
        /// in this class derives one from another.
        /// </summary>
        public long NumPreVda { get; set; }
        public long NumVda { get; set; }
        public long NumNota { get; set; }
        public int Serie { get; set; }
        public string? Modelo { get; set; }
        public string? Chave { get; set; }
        public string? Protocolo { get; set; }
        public string? Emitente { get; set; }
        public DateTimeOffset Emissao { get; set; }
        public DateTimeOffset Entrega { get; set; }
        /// <summary>
        /// Status is typed by the EstadoTransacao enum, but StatusFiscal beside it is a bare int,
        /// so no type here limits its values.
        /// </summary>
        public EstadoTransacao Status { get; set; }
        public int StatusFiscal { get; set; }
        public TipoMovimento TipoMovimento { get; set; }
        public int CFOP { get; set; }
        public int FinNFe { get; set; }
        public int tpAmb { get; set; }
        public int tpEmis { get; set; }
        public int indFinal { get; set; }
        public int indPres { get; set; }
        public int TipoFrete { get; set; }
        public decimal TotalProdutos { get; set; }
        public decimal Desconto { get; set; }
        public decimal Frete { get; set; }
        public decimal ValorSeguro { get; set; }
        public decimal OutrasDespesas { get; set; }
        public decimal TotalFinal { get; set; }
        public decimal Comissao { get; set; }
        public decimal BaseICMS { get; set; }
        public decimal ValorICMS { get; set; }
        public decimal BaseICMS_ST { get; set; }
        public decimal ValorICMS_ST { get; set; }
        public decimal ValorIPI { get; set; }
        public decimal vIPIDevol { get; set; }
        public decimal ValorPIS { get; set; }
        public decimal ValorPIS_ST { get; set; }
        public decimal ValorCOFINS { get; set; }
        public decimal ValorCOFINS_ST { get; set; }
        public virtual ICollection<VendaItem> VendaItem { get; set; }
        public virtual ICollection<CaixaMov> CaixaMov { get; set; }
    }
}
