/*
 * Payable bill tied to a company branch, a Pessoa and a payment Condicao through navigation
 * properties without exposed key fields. Issue, due and settlement dates are date-only columns,
 * and interest, late fee, discount and paid amounts are non-nullable decimals that start at zero.
 */
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Geral;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Domain.Models.Financeiro
{
    public class ContaPagar : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public virtual Empresa? Filial { get; set; }
        public int CodFor { get; set; }
        public virtual Pessoa? CadPes { get; set; }
        public string? NotaFiscal { get; set; }
        [Column(TypeName = "Date")]
        public DateTime? DataEmissao { get; set; }
        [Column(TypeName = "Date")]
        public DateTime? DataVencimento { get; set; }
        public virtual Condicao? Condicao { get; set; }
        public string? Documento { get; set; }
        public decimal ValorConta { get; set; }
        public decimal Juro { get; set; }
        public decimal Mora { get; set; }
        public decimal Desconto { get; set; }
        public decimal JuroPago { get; set; }
        public decimal OutroPago { get; set; }
        public decimal TotalPago { get; set; }
        public string? DocBanco { get; set; }
        /// <summary>
        /// A single character whose allowed values are not constrained by this class.
        /// </summary>
        public char Situcao { get; set; }
        [Column(TypeName = "Date")]
        public DateTime? DataBaixa { get; set; }
        public string? Observacoes { get; set; }
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        /// <summary>
        /// Sincronizado is nullable here and starts false.
        /// </summary>
        public bool? Sincronizado { get; set; } = false;
    }
}
