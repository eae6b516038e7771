using System;
using GarteVex.Domain.Models.Cadastros; 
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Fiscal
{
    /// <summary>
    /// Tax rule for one company, split into fields for operations inside the state and outside it.
    /// </summary>
    public class RegraTrib : IEntity
    {
        public Guid Id { get; set; }
        public Guid EmpresaId { get; set; }      // Identifica a empresa associada à regra
        public virtual Empresa? Empresa { get; set; }// Referência à empresa
        
        /// <summary>
        /// Field limits below follow code lengths, four for a CFOP and three for a CST.
        /// </summary>
        public int Numero { get; set; } // COD INTERNO
        [MaxLength(60)]
        public string? Nome { get; set; } // DESC EXT

        // CAMPOS PARA IMPOSTO INTERNO
        [MaxLength(4)]
        public string? CFOPInt { get; set; } // CFOP INT
        [MaxLength(3)]
        public string? CSTICMSInt { get; set; } // CODIGO DO IMPOSTO INTERNO
        /// <summary>
        /// Each rate is nullable, so an empty value stays distinct from a zero rate.
        /// </summary>
        public decimal? pICMSInt { get; set; } // ALI INTERNO ICMS
        public decimal? RedBaseICMSInt { get; set; } // RED BASE ICMS INT

        // CAMPOS PARA IMPOSTO EXTERNO
        [MaxLength(4)]
        public string? CFOPExt { get; set; } // CFOP EXT
        [MaxLength(3)]
        public string? CSTICMSExt { get; set; } // CODIGO DO IMPOSTO EXTERNO
        /// <summary>
        /// The external side also carries an MVA, used only when there is tax substitution.
        /// </summary>
        public decimal? pICMSExt { get; set; } // ALI EXT
        public decimal? RedBaseICMSExt { get; set; } // RED BASE ICMS EXT
        public decimal? pMVAExt { get; set; } // MVA EXT



        // OUTROS IMPOSTOS
        [MaxLength(3)]
        public string? CSTPISCONFINS {  get; set; }
        /// <summary>
        /// This rate pairs with the CSTPISCONFINS code above it, while pPIS pairs with CSTPIS.
        /// </summary>
        public decimal? pCOFINS { get; set; } // COFINS
        [MaxLength(3)]
        public string? CSTPIS { get; set; }
        public decimal? pPIS { get; set; } // PIS
        /// <summary>
        /// Value, not percentage, unlike the p-prefixed fields around it.
        /// </summary>
        public decimal? vST { get; set; } // ST

        public decimal? pMVA { get; set; } // MVA     

        [MaxLength(3)]
        public string? CSTIPI { get; set; }
        public decimal? pIPI { get; set; } // IPI
         

        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; } = false;
        public bool Sincronizado { get; set; }
    }
}
