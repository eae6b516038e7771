using System;

namespace GarteVex.Domain.Models.Geral
{
    /// <summary>
    /// Product subgroup belonging to one Grupo, with its product controls and commissions.
    /// </summary>
    public class Subgrupo : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public int SubgrupoId { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// GrupoId is a non-nullable Guid, so every subgroup names a group; Grupo stays null until
        /// it is loaded.
        /// </summary>
        public Guid GrupoId { get; set; }
        public virtual Grupo? Grupo { get; set; }
        public string TipoProd { get; set; }
        public bool? ControlarGrade { get; set; }
        public bool? ControlarLote { get; set; }
        public bool? ControlarSerial { get; set; }
        public bool? GerarSerial { get; set; }
        public bool? CadastrarPlaca { get; set; }
        public bool? Celular { get; set; }
        public bool? SimCard { get; set; }
        public bool? ExportarBalanca { get; set; }
        public bool? PagarComissao { get; set; }
        public decimal? Comissao { get; set; }
        public decimal? ComissaoPrazo { get; set; }
        /// <summary>
        /// Ativo is non-nullable and starts true, while Excluido is nullable, so it can be null or
        /// false.
        /// </summary>
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
}
