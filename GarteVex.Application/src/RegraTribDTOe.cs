/*
 * Tax rule input tied to EmpresaId. It pairs an Int set and an Ext set of CFOP, CST, ICMS rate and
 * base reduction, plus PIS, COFINS, IPI, ST and MVA values.
 */
using GarteVex.Application.DTOs.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace GarteVex.Application.DTOs
{
    public class RegraTribDTOe : IEntityDTO
    {
        /// <summary>
        /// Id and Numero are JsonIgnore, so a request body cannot set them, while EmpresaId is
        /// still read from JSON.
        /// </summary>
        [JsonIgnore]
        public Guid Id { get; set; }
        public Guid EmpresaId { get; set; }
        [JsonIgnore]
        public int Numero { get; set; }
        [MaxLength(60)]
        public string? Nome { get; set; }
        /// <summary>
        /// MaxLength(4) on the CFOP fields and MaxLength(3) on the CST fields are checked only by
        /// DataAnnotations validation. A longer string is stored until that check runs.
        /// </summary>
        [MaxLength(4)]
        public string? CFOPInt { get; set; }
        [MaxLength(3)]
        public string? CSTICMSInt { get; set; }
        /// <summary>
        /// Rates are nullable decimals, and nothing here limits them to a percentage range.
        /// </summary>
        public decimal? pICMSInt { get; set; }
        public decimal? RedBaseICMSInt { get; set; }
        [MaxLength(4)]
        public string? CFOPExt { get; set; }
        [MaxLength(3)]
        public string? CSTICMSExt { get; set; }
        public decimal? pICMSExt { get; set; }
        public decimal? RedBaseICMSExt { get; set; }
        public decimal? pMVAExt { get; set; }
        [MaxLength(3)]
        public string? CSTPISCONFINS { get; set; }
        public decimal? pCOFINS { get; set; }
        [MaxLength(3)]
        public string? CSTPIS { get; set; }
        public decimal? pPIS { get; set; }
        public decimal? vST { get; set; }
        public decimal? pMVA { get; set; }
        [MaxLength(3)]
        public string? CSTIPI { get; set; }
        public decimal? pIPI { get; set; }
    }
}
