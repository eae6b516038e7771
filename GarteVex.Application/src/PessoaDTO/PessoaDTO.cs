/*
 * A person record with the same fields as ClienteDTO but without the address and contact lists.
 * Role flags default to false, and credit, payment and invoicing options are nullable. Required
 * still rejects a null, empty or whitespace-only Nome, but the pattern differs from ClienteDTO's:
 * a name such as João passes there and fails here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using GarteVex.Application.DTOs.Interfaces;
using GarteVex.Domain.Models.Enums;


namespace GarteVex.Application.DTOs.PessoaDTO
{
    public class PessoaDTO : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// Allows 1 to 40 unaccented letters, apostrophes and spaces, so accented names are
        /// rejected here.

        /// </summary>
        [Display(Name = "Nome Completo", Description = "Nome e Sobrenome.")]
        [Required(ErrorMessage = "O nome completo é obrigatório.")]
        [RegularExpression(@"^[a-zA-Z''-'\s]{1,40}$",
            ErrorMessage = "Números e caracteres especiais não são permitidos no nome.")]
        public string Nome { get; set; }
        [MaxLength(80)]
        public string? Fantasia { get; set; }
        /// <summary>
        /// 18 characters fits a punctuated CNPJ such as 00.000.000/0000-00, and a formatted CPF
        /// uses 14.
        /// </summary>
        [MaxLength(18)]
        public string? CPFCNPJ { get; set; }
        public string? RGIE { get; set; }
        public TipoICMS TipoICMS { get; set; }
        public TipoPessoa FisJur { get; set; }
        /// <summary>
        /// The date is displayed as dd/MM/yyyy, for example 05/03/1990. ApplyFormatInEditMode false
        /// keeps this format out of edit fields.
        /// </summary>
        [Column(TypeName = "Date")]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = false)]
        public DateTime? DataNasc { get; set; }
        public int? Sexo { get; set; }
        public int? Natural { get; set; }
        public EstadoCivil? EstadoCivil { get; set; }
        /// <summary>
        /// Role flags start as false. Omitting one from a JSON body keeps false, while sending null
        /// stores null.
        /// </summary>
        public bool? Cliente { get; set; } = false;
        public bool? Fornecedor { get; set; } = false;
        public bool? Usuario { get; set; } = false;
        public bool? Filial { get; set; } = false;
        public bool? Representante { get; set; } = false;
        public bool? AdmCart { get; set; }
        public bool? Contador { get; set; }
        /// <summary>
        /// A CRC longer than 10 characters fails validation.
        /// </summary>
        [MaxLength(10)]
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
        public string? Imagem { get; set; }
        public string? Complemento { get; set; }
        #endregion
    }
}
