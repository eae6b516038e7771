/*
 * Two item shapes. VendaItemDTOe is what a caller sends for one sale line: product, optional stock
 * location, quantity, price, and discount or surcharge. VendaItemDTOs is the full stored line,
 * with its sale id, item number, cost, commission and per-item tax fields whose names follow the
 * NF-e item tags. Both classes only hold values: no field is computed or cross-checked here, so
 * PrecoFinal, vICMS and the other totals are whatever the producer assigned.
 */
using GarteVex.Domain.Models.Transacao;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Application.DTOs.Venda
{
    public class VendaItemDTOe
    {
        public Guid ProdutoId { get; set; }
        /// <summary>
        /// Nullable, so a line may omit its stock location.
        /// </summary>
        public Guid? LocalEstoqueId { get; set; }
        /// <summary>
        /// DefaultValue from System.ComponentModel is metadata only and does not assign the
        /// property. Unset numbers still hold their type default of 0, and unset strings hold null.
        /// </summary>
        [DefaultValue(0)]
        public string uCom { get; set; }
        public string? EAN { get; set; }
        /// <summary>
        /// Has no DefaultValue and reads 0 when not sent; no sign or range check is made here.
        /// </summary>
        public decimal Quantidade { get; set; }
        [DefaultValue(0)]
        public decimal PrecoVenda { get; set; }
        /// <summary>
        /// TipoDesc is an int with no range limit here, stored beside Desconto.
        /// </summary>
        [DefaultValue(0)]
        public int TipoDesc { get; set; }
        [DefaultValue(0)]
        public decimal Desconto { get; set; }
        [DefaultValue(0)]
        public decimal Acrescimo { get; set; } // congruencia com obs em PrecoFinal
    }
    public class VendaItemDTOs
    {
        /// <summary>
        /// VendaId links the line to its sale. Item is an int kept separate from Numero and Id.
        /// </summary>
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid VendaId { get; set; }
        public int Item { get; set; }
        public Guid ProdutoId { get; set; }
        [DefaultValue(0)]
        public string uCom { get; set; }
        public string? EAN { get; set; }
        public decimal Quantidade { get; set; }
        [DefaultValue(0)]
        public decimal PrecoVenda { get; set; }
        /// <summary>
        /// PrecoCusto and Comissao are stored per line, next to the selling price.
        /// </summary>
        [DefaultValue(0)]
        public decimal PrecoCusto { get; set; }
        [DefaultValue(0)]
        public int TipoDesc { get; set; }
        [DefaultValue(0)]
        public decimal Desconto { get; set; }
        [DefaultValue(0)]
        public decimal Acrescimo { get; set; }
        [DefaultValue(0)]
        public decimal PrecoFinal { get; set; }  // O valor Acrescimo esta soma no Preco Unitario somente para apresenta em DANF ou XML
        [DefaultValue(0)]
        public decimal Comissao { get; set; }
        /// <summary>
        /// Origem, CFOP and NCM are carried per item. CFOP is an int here, while NCM is a string.
        /// </summary>
        public int Origem { get; set; }
        public int CFOP { get; set; }
        public string? NCM { get; set; }
        public Int16 modBc { get; set; }
        /// <summary>
        /// Range(0, 99) fails DataAnnotations validation for a CSTICMS outside 0 to 99 inclusive,
        /// for example 100. Assignment alone is not blocked.
        /// </summary>
        [Range(0, 99)]
        [DefaultValue(0)]
        public Int16 CSTICMS { get; set; }
        /// <summary>
        /// Each tax group keeps its base (vBC...), rate (p...) and value (v...) as separate fields.
        /// For example, vBCICMS 100 with pICMS 18 is not turned into a vICMS of 18 here; vICMS
        /// stays whatever was set.
        /// </summary>
        public decimal vBCICMS { get; set; }
        [DefaultValue(0)]
        public decimal pICMS { get; set; }
        [DefaultValue(0)]
        public decimal vICMS { get; set; }
        [DefaultValue(0)]
        public Int16 CSTIPI { get; set; }
        public decimal vBCIPI { get; set; }
        [DefaultValue(0)]
        public decimal pIPI { get; set; }
        [DefaultValue(0)]
        public decimal vIPI { get; set; }
        [DefaultValue(0)]
        public Int16 CSTPIS { get; set; }
        public decimal vBCPIS { get; set; }
        [DefaultValue(0)]
        public decimal pPIS { get; set; }
        [DefaultValue(0)]
        public decimal vPIS { get; set; }
        [DefaultValue(0)]
        public Int16 CSTCOFINS { get; set; }
        public decimal vBCCOFINS { get; set; }
        [DefaultValue(0)]
        public decimal pCOFINS { get; set; }
        [DefaultValue(0)]
        public decimal vCOFINS { get; set; }
        /// <summary>
        /// The FCP fields follow the same split into base, rate and value.
        /// </summary>
        [DefaultValue(0)]
        public decimal pFCP { get; set; }
        [DefaultValue(0)]
        public decimal vFCP { get; set; }
        [DefaultValue(0)]
        public decimal vBCFCP { get; set; }
        /// <summary>
        /// ST group: MVA, base reduction, base, rate and value, followed by the FCP fields tied to
        /// ST.
        /// </summary>
        [DefaultValue(0)]
        public decimal pMVAST { get; set; }
        [DefaultValue(0)]
        public decimal pRedBCST { get; set; }
        [DefaultValue(0)]
        public decimal vBCST { get; set; }
        [DefaultValue(0)]
        public decimal pICMSST { get; set; }
        [DefaultValue(0)]
        public decimal vICMSST { get; set; }
        [DefaultValue(0)]
        public decimal vBCFCPST { get; set; }
        [DefaultValue(0)]
        public decimal pFCPST { get; set; }
        [DefaultValue(0)]
        public decimal vFCPST { get; set; }
        [DefaultValue(0)]
        public decimal vICMSDeson { get; set; }
        [DefaultValue(0)]
        public decimal motDesICMSST { get; set; }
        [DefaultValue(0)]
        public decimal motDesICMS { get; set; }
        [DefaultValue(0)]
        public decimal vICMSOp { get; set; }
        [DefaultValue(0)]
        public decimal pDif { get; set; }
        [DefaultValue(0)]
        public decimal vICMSDif { get; set; }
        [DefaultValue(0)]
        public decimal pFCPDif { get; set; }
        [DefaultValue(0)]
        public decimal vFCPDif { get; set; }
        [DefaultValue(0)]
        public decimal vFCPEft { get; set; }
        /// <summary>
        /// The fields ending in Ret form a separate set from the plain ST fields above.
        /// </summary>
        [DefaultValue(0)]
        public decimal vBCSTRet { get; set; }
        [DefaultValue(0)]
        public decimal pST { get; set; }
        [DefaultValue(0)]
        public decimal vICMSSubstituto { get; set; }
        [DefaultValue(0)]
        public decimal vICMSSTRet { get; set; }
        [DefaultValue(0)]
        public decimal vBCFCPSTRet { get; set; }
        [DefaultValue(0)]
        public decimal pFCPSTRet { get; set; }
        [DefaultValue(0)]
        public decimal vFCPSTRet { get; set; }
        /// <summary>
        /// The Efet fields carry their own base reduction, base, rate and value, apart from the
        /// main ICMS group.
        /// </summary>
        [DefaultValue(0)]
        public decimal pRedBCEfet { get; set; }
        [DefaultValue(0)]
        public decimal vBCEfet { get; set; }
        [DefaultValue(0)]
        public decimal pICMSEfet { get; set; }
        [DefaultValue(0)]
        public decimal vICMSEfet { get; set; }
        [DefaultValue(0)]
        public decimal vICMSSTDeson { get; set; }
        [DefaultValue(0)]
        public decimal pBCOp { get; set; }
        [DefaultValue(0)]
        public decimal UFST { get; set; }
        [DefaultValue(0)]
        public decimal vBCSTDest { get; set; }
        [DefaultValue(0)]
        public decimal vICMSSTDest { get; set; }
        /// <summary>
        /// CSOSN, pCredSN and vCredICMSSN sit in the same class as CSTICMS, so one line can hold
        /// both sets of codes.
        /// </summary>
        [DefaultValue(0)]
        public decimal CSOSN { get; set; }
        [DefaultValue(0)]
        public decimal pCredSN { get; set; }
        [DefaultValue(0)]
        public decimal vCredICMSSN { get; set; }
    }
}
