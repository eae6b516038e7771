using System;
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Geral
{
    /// <summary>
    /// Bank with its code and site.
    /// </summary>
    public class Banco : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// The bank code is a string of at most 10 characters, so leading zeros are kept.
        /// </summary>
        [MaxLength(10)]
        public string? CodBan { get; set; }
        [MaxLength(255)]
        public string? Nome { get; set; }
        [MaxLength(255)]
        public string? Site { get; set; }
        public bool? Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
}
