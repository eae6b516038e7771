using System;
using System.ComponentModel.DataAnnotations;
using GarteVex.Domain.Models.Cadastros;

namespace GarteVex.Domain.Models.Produtos
{
    /// <summary>
    /// Stock location of one branch company; Padrao marks the default location.
    /// </summary>
    public class LocalEstoque : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        [MaxLength(40)]
        public string Nome { get; set; }
        public Guid FilialId { get; set; }
        public virtual Empresa? Filial { get; set; }
        [MaxLength(120)]
        public string Endereco { get; set; }
        /// <summary>
        /// Padrao is nullable, and nothing here stops two locations of one branch from both being
        /// default.
        /// </summary>
        public bool? Padrao { get; set; }
        /// <summary>
        /// DataMov takes the UTC time at construction.
        /// </summary>
        public DateTimeOffset DataMov { get; set; } = DateTimeOffset.UtcNow;
        public bool? Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool? Sincronizado { get; set; }
    }
}
