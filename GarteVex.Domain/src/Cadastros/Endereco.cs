/*
 * Address owned by a Pessoa through the non-nullable PessoaId, with optional Bairro and Cidade
 * references whose nullable keys let an address exist without either.
 */
using GarteVex.Domain.Models.Enums;
using GarteVex.Domain.Models.Geral;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Domain.Models.Cadastros
{
    public class Endereco : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; } 
        public TipoEndereco? TipoEndereco { get; set; }
        public string? IE { get; set; }
        [MaxLength(80)]
        public string? Logradouro { get; set; }
        public string? EndNum { get; set; }
        [MaxLength(10)]
        public string? CEP { get; set; }
        [MaxLength(120)]
        public string? Complemento { get; set; }
        public Guid? BairroId { get; set; }
        public virtual Bairro? Bairro { get; set; }
        public Guid? CidadeId { get; set; }
        public virtual Cidade? Cidade { get; set; }
        public Guid PessoaId { get; set; } // Chave estrangeira para Pessoa
        /// <summary>
        /// NotMapped keeps the mapper from treating Pessoa as a navigation, so it is not loaded
        /// with the address and stays null unless code assigns it.
        /// </summary>
        [NotMapped]
        public Pessoa Pessoa { get; set; }

    }
}
