/*
 * Input for a client, a subset of ClienteDTO. It does not implement IEntityDTO and leaves out the
 * other role flags, TaxaJuroMensal, the accountant fields and the address and contact lists.
 */
#region Usings
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using  GarteVex.Domain.Models.Enums;

#endregion


namespace GarteVex.Application.DTOs.PessoaDTO
{
    public class ClienteDTOe
    {
        /// <summary>
        /// Both are nullable, so a body can leave them out and they stay null instead of becoming
        /// Guid.Empty or 0.
        /// </summary>
        public Guid? Id { get; set; }
        public int? Numero { get; set; }
        /// <summary>
        /// Carries the same 40-character name rule as ClienteDTO. Both must be kept in
        /// step or the two endpoints will accept different names.
        /// </summary>
        [Display(Name = "Nome Completo", Description = "Nome e Sobrenome.")]
        [Required(ErrorMessage = "O nome completo é obrigatório.")]
        [RegularExpression(@"^[\p{L}''-'\s]{1,40}$",
            ErrorMessage = "Números e caracteres especiais não são permitidos no nome.")]
        public string Nome { get; set; }
        [MaxLength(80)]
        public string? Fantasia { get; set; }
        /// <summary>
        /// As in ClienteDTO, 18 characters fits a punctuated CNPJ such as 00.000.000/0000-00.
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
        /// Starts as false. A body that omits Cliente keeps false, while an explicit null yields
        /// null.
        /// </summary>
        public bool? Cliente { get; set; } = false;

        #region FaturaCentral
        public decimal? LimiteCredito { get; set; }
        public bool? CobrarJuro { get; set; }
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
        #endregion
    }
}
