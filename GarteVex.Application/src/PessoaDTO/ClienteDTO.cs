/*
 * A full person record with role flags for client, supplier, user, branch, representative,
 * administrator and accountant. It also holds tax and credit data, payment and invoicing options,
 * and nested lists of addresses and contacts. Nome is checked by DataAnnotations: Required rejects
 * null, empty or whitespace-only values, which the RegularExpression attribute would let pass, and
 * the pattern then limits what the name may contain.
 */
#region Usings
using GarteVex.Application.DTOs.Interfaces;
using GarteVex.Domain.Models.Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
#endregion


namespace GarteVex.Application.DTOs.PessoaDTO
{
    public class ClienteDTO : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// The pattern allows 1 to 40 letters, accented ones included, apostrophes and whitespace.
        /// A name longer than 40 characters fails it.
        /// </summary>
        [Display(Name = "Nome Completo", Description = "Nome e Sobrenome.")]
        [Required(ErrorMessage = "O nome completo é obrigatório.")]
        [RegularExpression(@"^[\p{L}''-'\s]{1,40}$",
            ErrorMessage = "Números e caracteres especiais não são permitidos no nome.")]
        public string Nome { get; set; }
        [MaxLength(80)]
        public string? Fantasia { get; set; }
        /// <summary>
        /// 18 characters fits a punctuated CNPJ such as 00.000.000/0000-00, and a longer string
        /// fails validation.
        /// </summary>
        [MaxLength(18)]
        public string? CPFCNPJ { get; set; }
        public string? RGIE { get; set; }
        public TipoICMS TipoICMS { get; set; }
        public TipoPessoa FisJur { get; set; }
        [JsonConverter(typeof(JsonConverter))]
        [DataType(DataType.Date)]
        [Column(TypeName = "Date")]
        public DateTime? DataNasc { get; set; }
        public int? Sexo { get; set; }
        public int? Natural { get; set; }
        public EstadoCivil? EstadoCivil { get; set; }
        /// <summary>
        /// Each role flag starts as false. A JSON body that omits one keeps false, while an
        /// explicit null stores null.
        /// </summary>
        public bool? Cliente { get; set; } = false;
        public bool? Fornecedor { get; set; } = false;
        public bool? Usuario { get; set; } = false;
        public bool? Filial { get; set; } = false;
        public bool? Representante { get; set; } = false;

        #region AdmContador
        public bool? AdmCart { get; set; }
        public bool? Contador { get; set; }
        /// <summary>
        /// CRC is capped at 10 characters here and in PessoaDTO, while CliPropDTO sets no limit on
        /// it.
        /// </summary>
        [MaxLength(10)]
        public string? CRC { get; set; }
        #endregion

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

        /// <summary>
        /// Both lists are nullable and start as null, so code that reads them must handle a missing
        /// list as well as an empty one.
        /// </summary>
        public List<EnderecoDto>? Enderecos { get; set; }
        public List<ContatoDTO>? Contatos { get; set; }
    }
}
