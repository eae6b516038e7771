/*
 * Holds one tax rule for a branch: CFOP codes for internal, external and final-consumer
 * operations, plus CST codes and nullable percentage values for ICMS, PIS, COFINS and IPI, along
 * with ST and MVA values.
 */
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Enums;

namespace GarteVex.Domain.Models.Fiscal
{
    public class RegTrib : IEntity
    {
        public Guid Id { get; set; }
        public Empresa Filial { get; set; }
        public int Numero { get; set; }
        public string Nome { get; set; }
        public int RegTribId { get; set; }
        public string CFOPInterno { get; set; }
        public string CFOPExterno { get; set; }
        /// <summary>
        /// CSTPISCONFINS and CSTIPI reuse this same CSTICMS type rather than their own.
        /// </summary>
        public CSTICMS CSTICMS { get; set; }
        public decimal? pICMS { get; set; }
        public decimal? RedBaseICMS { get; set; }
        public decimal? pMVA { get; set; }
        /// <summary>
        /// Unlike the internal and external CFOP strings, this one is nullable, so a rule may leave
        /// it unset.
        /// </summary>
        public string? CFOPConsFinal { get; set; }
        public CSTICMS CSTPISCONFINS { get; set; }
        public decimal? pCOFINS { get; set; }
        public decimal? pPIS { get; set; }
        public CSTICMS CSTIPI { get; set; }
        public decimal? pIPI { get; set; }
        public decimal? vST { get; set; }
        /// <summary>
        /// Being nullable, the flag has three states: true, false or unset.
        /// </summary>
        public bool? Ativo { get; set; }
    }
}
