/*
 * History entry linking two Conta rows through ContaEntId and ContaSaiId; both keys are
 * non-nullable, so every entry names both accounts. Data defaults to the UTC time the instance is
 * created.
 */
using System;

namespace GarteVex.Domain.Models.Financeiro
{
    public class Historico : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public DateTimeOffset Data { get; set; } = DateTimeOffset.UtcNow;
        public string? Nome { get; set; }
        public int Tipo { get; set; }

        public Guid ContaEntId { get; set; }
        public virtual Conta? ContaEnt { get; set; }
        public Guid ContaSaiId { get; set; }
        public virtual Conta? ContaSai { get; set; }
        public bool TrocoInicial { get; set; } = false;
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
}
