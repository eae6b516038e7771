using System;

namespace GarteVex.Domain.Models.Produtos
{
    /// <summary>
    /// Stock balance of one product at one stock location.
    /// </summary>
    public class Estoque : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid ProdutoId { get; set; }
        public virtual Produto? Produto { get; set; }
        public Guid LocalEstoqueId { get; set; }
        public virtual LocalEstoque? LocalEstoque { get; set; }
        public decimal SaldoInicial { get; set; }
        public decimal SaldoAtual { get; set; }
        /// <summary>
        /// Nothing here keeps the three balances consistent or non-negative.
        /// </summary>
        public decimal SaldoReserva { get; set; }
        public bool Controle { get; set; }
        public bool Reserva { get; set; }
        /// <summary>
        /// EstoqueMax and EstoqueMin are not checked against each other.
        /// </summary>
        public decimal EstoqueMax { get; set; }
        public decimal EstoqueMin { get; set; }
        /// <summary>
        /// Data takes the UTC time at construction, not when the row is saved.
        /// </summary>
        public DateTimeOffset Data { get; set; } = DateTimeOffset.UtcNow;
        public bool? Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool? Sincronizado { get; set; }
    }
}
