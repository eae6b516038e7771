using System;

namespace GarteVex.Domain.Models.Geral
{
    /// <summary>
    /// Payment condition tied to one Forma, with the payment kinds it accepts and its limits.
    /// </summary>
    public class Condicao : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// FormaId is non-nullable, so each condition belongs to exactly one Forma.
        /// </summary>
        public Guid FormaId { get; set; }
        public virtual Forma? Forma { get; set; }
        public bool Cartao { get; set; }
        public bool Cheque { get; set; }
        public bool Duplicata { get; set; }
        public bool Dinheiro { get; set; }
        public bool Pix { get; set; }
        /// <summary>
        /// The limits are plain ints and decimals, so an unset value reads as zero.
        /// </summary>
        public int MaxParcelas { get; set; }
        public int DiasTolerancia { get; set; }
        public decimal AcrescimoVenc { get; set; }
        public bool PermitirDesc { get; set; }
        public decimal DescontoMax { get; set; }
        public bool? Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool? Sincronizado { get; set; }
    }
}
