using System;
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Geral
{
    /// <summary>
    /// Neighbourhood with its postal code and an optional city.
    /// </summary>
    public class Bairro : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        [MaxLength(255)]
        public string Nome { get; set; }
        /// <summary>
        /// Nine characters fit a postal code written with its hyphen, such as 12345-678.
        /// </summary>
        [MaxLength(9)]
        public string? CEP { get; set; }
        /// <summary>
        /// CidadeId is nullable, so a neighbourhood may exist with no city.
        /// </summary>
        public Guid? CidadeId { get; set; }
        public virtual Cidade? Cidade { get; set; }
        public bool? Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool? Sincronizado { get; set; }
    }
}
