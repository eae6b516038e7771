using System;

namespace GarteVex.Domain.Models.Geral
{
    /// <summary>
    /// Product group belonging to one Departamento.
    /// </summary>
    public class Grupo : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? Nome { get; set; }
        /// <summary>
        /// DepartamentoId is non-nullable, so every group must sit under one department.
        /// </summary>
        public Guid DepartamentoId { get; set; }
        public virtual Departamento? Departamento { get; set; }
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
}
