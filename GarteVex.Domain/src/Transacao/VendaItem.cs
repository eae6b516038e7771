/*
 * Holds one sale line as a plain entity. It records the product with its unit and barcode, the
 * quantity and prices, and a flat set of per-item tax fields for ICMS, IPI, PIS, COFINS, FCP and
 * the Simples Nacional credit. Nothing here computes a total or a tax: each value is stored
 * exactly as the caller sets it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using GarteVex.Domain.Models.Produtos;

namespace GarteVex.Domain.Models.Transacao
{
    /// <summary>
    /// One line of a sale, with its prices, totals and per-item tax values.
    /// </summary>
    public class VendaItem : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// VendaId is the key of the header sale that Venda navigates to. Numero and Item are
        /// separate ints, and this class sets no rule between them.
        /// </summary>
        public Guid VendaId { get; set; }
        public virtual Venda? Venda { get; set; }
        public int Item { get; set; }
        public Guid ProdutoId { get; set; }
        public virtual Produto? Produto { get; set; }
        public string uCom { get; set; }
        public string EAN { get; set; }
        public decimal Quantidade { get; set; }
        /// <summary>
        /// PrecoVenda, PrecoFinal, TotalBruto and TotalLiquido are stored side by side. No member
        /// recalculates one from Quantidade, Desconto or Acrescimo, so code that edits a line must
        /// refresh them together.
        /// </summary>
        public decimal PrecoVenda { get; set; }
        public decimal PrecoCusto { get; set; }
        public int TipoDesc { get; set; }
        public decimal Desconto { get; set; }
        public decimal Acrescimo { get; set; }
        public decimal PrecoFinal { get; set; }
        public decimal TotalBruto { get; set; }
        public decimal TotalLiquido { get; set; }
        public decimal Comissao { get; set; }
        public int Origem { get; set; }
        public int CFOP { get; set; }
        public string? NCM { get; set; }
        /// <summary>
        /// Many of the tax fields follow the names of NF-e ICMS group tags, such as modBC, pICMS,
        /// vICMS, pMVAST and vBCST. A name starting with p holds a rate in percent, and a name
        /// starting with v holds a money amount.
        /// </summary>
        public short modBc { get; set; }
        [MaxLength(2)]
        public short CSTICMS { get; set; }
        public decimal vBCICMS { get; set; }
        public decimal pICMS { get; set; }
        public decimal vICMS { get; set; }
        public short CSTIPI { get; set; }
        public decimal vBCIPI { get; set; }
        public decimal pIPI { get; set; }
        public decimal vIPI { get; set; }
        public short CSTPIS { get; set; }
        public decimal vBCPIS { get; set; }
        public decimal pPIS { get; set; }
        public decimal vPIS { get; set; }
        public short CSTCOFINS { get; set; }
        public decimal vBCCOFINS { get; set; }
        public decimal pCOFINS { get; set; }
        public decimal vCOFINS { get; set; }
        public decimal pFCP { get; set; }
        public decimal vFCP { get; set; }
        public decimal vBCFCP { get; set; }
        public decimal pMVAST { get; set; }
        public decimal pRedBCST { get; set; }
        public decimal vBCST { get; set; }
        public decimal pICMSST { get; set; }
        public decimal vICMSST { get; set; }
        public decimal vBCFCPST { get; set; }
        public decimal pFCPST { get; set; }
        public decimal vFCPST { get; set; }
        public decimal vICMSDeson { get; set; }
        public decimal motDesICMSST { get; set; }
        public decimal motDesICMS { get; set; }
        public decimal vICMSOp { get; set; }
        public decimal pDif { get; set; }
        public decimal vICMSDif { get; set; }
        public decimal pFCPDif { get; set; }
        public decimal vFCPDif { get; set; }
        public decimal vFCPEft { get; set; }
        public decimal vBCSTRet { get; set; }
        public decimal pST { get; set; }
        public decimal vICMSSubstituto { get; set; }
        public decimal vICMSSTRet { get; set; }
        public decimal vBCFCPSTRet { get; set; }
        public decimal pFCPSTRet { get; set; }
        public decimal vFCPSTRet { get; set; }
        public decimal pRedBCEfet { get; set; }
        public decimal vBCEfet { get; set; }
        public decimal pICMSEfet { get; set; }
        public decimal vICMSEfet { get; set; }
        public decimal vICMSSTDeson { get; set; }
        public decimal pBCOp { get; set; }
        public decimal UFST { get; set; }
        public decimal vBCSTDest { get; set; }
        public decimal vICMSSTDest { get; set; }
        public decimal CSOSN { get; set; }
        public decimal pCredSN { get; set; }
        public decimal vCredICMSSN { get; set; }
    }
}
