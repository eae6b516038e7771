using System;
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Geral
{
    /// <summary>
    /// Unit of measure; its columns are configured by UnidadeMap.
    /// </summary>
    public class Unidade : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// MaxLength caps Nome at 10 characters; the setter itself does not check the length.
        /// </summary>
        [MaxLength(10)]
        public string Nome { get; set; }
        [MaxLength(30)]
        public string? Descricao { get; set; }
        public decimal? Decimais { get; set; }
        public bool? ControlaVolume { get; set; }
        public bool? Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool? Sincronizado { get; set; }
    }
}
