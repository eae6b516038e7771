/*
 * Central record for both individuals and companies, with FisJur telling which, owning Endereco
 * and Contato collections and a set of nullable role and payment flags. PessoaInfo repeats the id,
 * number and flag set as a separate entity keyed back to a Pessoa by PessoaId. Role flags such as
 * Cliente and Fornecedor start false on new instances even though they accept null, while payment
 * flags such as Cheque and Boleto start null.
 */
using GarteVex.Domain.Models.Arquivos;
using GarteVex.Domain.Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Domain.Models.Cadastros
{
    public class Pessoa : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// Validation requires a non-empty name of 1 to 120 characters made only of letters,
        /// apostrophes, whitespace and hyphens, so "Ana d'Ávila-Souza" passes while "Loja 2" or
        /// "A&amp;B" fail with the regex message.
        /// </summary>
        [MaxLength(120)]
        [Display(Name = "Nome Completo", Description = "Nome e Sobrenome.")]
        [Required(ErrorMessage = "O nome completo é obrigatório."), RegularExpression(@"^[\p{L}'\s-]{1,120}$", ErrorMessage = "Números e caracteres especiais não são permitidos no nome.")]
        public string? Nome { get; set; }
        [MaxLength(80)]
        public string? Fantasia { get; set; } // Razão Social, Nome Fantasia
        [MaxLength(18)]
        public string? CPFCNPJ { get; set; }
        public string? RGIE { get; set; }
        public TipoICMS TipoICMS { get; set; }
        public TipoPessoa FisJur { get; set; } // Física ou Jurídica
        /// <summary>
        /// Stored as a date column without time and shown and edited as dd/MM/yyyy, so 5 March 1990
        /// appears as 05/03/1990.
        /// </summary>
        [Column(TypeName = "Date")]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        [DataType(DataType.Date)]
        public DateTime? DataNasc { get; set; }
        public int? Sexo { get; set; }
        public int? Natural { get; set; }
        public EstadoCivil? EstadoCivil { get; set; }
        public virtual ICollection<Endereco> Endereco { get; set; }
        public ICollection<Contato> Contato { get; set; }
        public bool? AdmCart { get; set; }
        public bool? Contador { get; set; }
        [MaxLength(10)]
        public string? CRC { get; set; }
        public decimal? LimiteCredito { get; set; }
        public bool? CobrarJuro { get; set; }
        public decimal? TaxaJuroMensal { get; set; }
        public bool? Cliente { get; set; } = false;
        public bool? Fornecedor { get; set; } = false;
        public bool? Usuario { get; set; } = false;
        public bool? Filial { get; set; } = false;
        public bool? Representante { get; set; } = false;
        public bool? Cheque { get; set; }
        public bool? Duplicata { get; set; }
        public bool? Boleto { get; set; }
        public bool? ConsumidorFinal { get; set; }
        public bool? EmiteNFCe { get; set; }
        public bool? VendaNoCusto { get; set; }
        public bool? SPC { get; set; }
        public bool? EmailDanfe { get; set; }
        /// <summary>
        /// NotMapped means attachments are neither persisted nor loaded with the person and stay
        /// null until code fills them.
        /// </summary>
        [NotMapped]
        public ICollection<PessoaArquivo>? PessoaArquivo { get; set; }
        public string? Imagem { get; set; }
        [MaxLength(255)]
        public string? Complemento { get; set; }
        public bool Ativo { get; set; } = true;
        public bool Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
     /// <summary>
     /// Its flag values are separate copies; nothing in these classes keeps them in step with the
     /// matching fields on Pessoa.
     /// </summary>
     public class PessoaInfo: IEntity
     {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public bool? AdmCart { get; set; }
        public bool? Contador { get; set; }
        [MaxLength(10)]
        public string? CRC { get; set; }
        public decimal? LimiteCredito { get; set; }
        public bool? CobrarJuro { get; set; }
        public decimal? TaxaJuroMensal { get; set; }
        public bool? Cliente { get; set; } = false;
        public bool? Fornecedor { get; set; } = false;
        public bool? Usuario { get; set; } = false;
        public bool? Filial { get; set; } = false;
        public bool? Representante { get; set; } = false;
        public bool? Cheque { get; set; }
        public bool? Duplicata { get; set; }
        public bool? Boleto { get; set; }
        public bool? ConsumidorFinal { get; set; }
        public bool? EmiteNFCe { get; set; }
        public bool? VendaNoCusto { get; set; }
        public bool? SPC { get; set; }
        public bool? EmailDanfe { get; set; }
        public Guid PessoaId { get; set; } // Chave estrangeira para Pessoa
        [NotMapped]
        public Pessoa Pessoa { get; set; }
    }
    
}
