/*
 * Cash-register session for one company and user: a new instance opens at the current UTC time
 * with zero balances, and closing is recorded through Fechamento, Fechado and UserIdFecha.
 */
using System;
using GarteVex.Domain.Models.Cadastros;

namespace GarteVex.Domain.Models.Financeiro
{
    public class Caixa:IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid EmpresaId { get; set; }
        public Guid UsuarioId { get; set; }
        public Guid? UserIdFecha { get; set; }
        public DateTimeOffset Abertura { get; set; } = DateTimeOffset.UtcNow;
        public DateTimeOffset? Fechamento { get; set; } = null;
        public bool Fechado { get; set; } = false;
        /// <summary>
        /// The four amounts are stored as they are set; this class does not derive SaldoFinal from
        /// the others.
        /// </summary>
        public decimal SaldoInicial { get; set; } = 0;
        public decimal Entrada { get; set; } = 0;
        public decimal Saida { get; set; } = 0;
        public decimal SaldoFinal { get; set; } = 0;
    }
}
