/*
 * Contact row owned by a Pessoa through PessoaId, holding one set of phone, extension, mobile and
 * e-mail values, with length caps on Ramal (5), Celular (15) and Email (60) and Principal as an
 * optional flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Cadastros
{
    public class Contato : IEntity
    {
        public Guid Id { get; set; }
        public string? Nome { get; set; }
        public int Numero { get; set; }
        public string? Telefone { get; set; }
        [MaxLength(5)]
        public string? Ramal { get; set; }
        [MaxLength(15)]
        public string? Celular { get; set; }
        [MaxLength(60)]
        public string? Email { get; set; }
        public bool? Principal { get; set; } 

        public Guid PessoaId { get; set; } // Chave estrangeira para Pessoa
        public Pessoa Pessoa { get; set; }
    }
}
