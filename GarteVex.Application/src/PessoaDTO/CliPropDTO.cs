/*
 * A person record without the role flags, address list or contact list found in ClienteDTO. It
 * covers identity and tax data, credit terms, and payment and invoicing options. It implements
 * IEntityDTO, so Id and Numero are non-nullable values.
 */
#region Usings
using GarteVex.Application.DTOs.Interfaces;
using GarteVex.Domain.Models.Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
#endregion


namespace GarteVex.Application.DTOs.PessoaDTO
{
    public class CliPropDTO : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? Nome { get; set; }
        [MaxLength(80)]
        public string? Fantasia { get; set; }
        /// <summary>
        /// 18 characters fits a CNPJ written with punctuation, such as 00.000.000/0000-00, and a
        /// formatted CPF needs only 14.
        /// </summary>
        [MaxLength(18)]
        public string? CPFCNPJ { get; set; }
        public string? RGIE { get; set; }
        public TipoICMS TipoICMS { get; set; }
        public TipoPessoa FisJur { get; set; }
        /// <summary>
        /// DisplayFormat only shapes how the date is shown, for example 5 March 1990 as 05/03/1990.
        /// It does not govern how JSON input is read.
        /// </summary>
        [Column(TypeName = "Date")]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}")]
        public DateTime? DataNasc { get; set; }
        public int? Sexo { get; set; }
        public int? Natural { get; set; }
        public EstadoCivil? EstadoCivil { get; set; }
        public string? CRC { get; set; }

        #region FaturaCentral
        public decimal? LimiteCredito { get; set; }
        public bool? CobrarJuro { get; set; }
        public decimal? TaxaJuroMensal { get; set; }
        #endregion
        #region CaixaCentral
        public bool? Cheque { get; set; }
        public bool? Duplicata { get; set; }
        public bool? Boleto { get; set; }
        #endregion
        #region OperadorCentral
        public bool? ConsumidorFinal { get; set; }
        public bool? EmiteNFCe { get; set; }
        public bool? VendaNoCusto { get; set; }
        #endregion
        #region OutrosCentral
        public bool? SPC { get; set; }
        public bool? EmailDanfe { get; set; }
        public string? Complemento { get; set; }
        /// <summary>
        /// New instances start active unless the input sets Ativo to false.
        /// </summary>
        public bool Ativo { get; set; } = true;
        #endregion
    }
}
