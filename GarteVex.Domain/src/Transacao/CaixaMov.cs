using System;
using System.ComponentModel.DataAnnotations.Schema;
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Enums;
using GarteVex.Domain.Models.Financeiro;
using GarteVex.Domain.Models.Geral;

namespace GarteVex.Domain.Models.Transacao
{
    /// <summary>
    /// One payment entry of a sale within a cash session, or, with no sale, its opening balance.
    /// </summary>
    public class CaixaMov : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// EmpresaId is nullable, even though CaixaId is required.
        /// </summary>
        public Guid? EmpresaId { get; set; }
        public virtual Empresa? Filial { get; set; }
        public Guid CaixaId { get; set; }
        public virtual Caixa? Caixa { get; set; }
        public Guid? VendaId { get; set; }
        public virtual Venda? Venda { get; set; }
        public Guid HistoricoId { get; set; }
        public virtual Historico? Historico { get; set; }
        public Guid CondicaoId { get; set; }
        public virtual Condicao? Condicao { get; set; }
        public decimal Valor { get; set; }
        /// <summary>
        /// Nothing here keeps Parcela at one or above.
        /// </summary>
        public int Parcela { get; set; }
        public DateTimeOffset Data { get; set; }
        /// <summary>
        /// Hora and Vencimento use the database type timestamp, which keeps no offset, while Data
        /// keeps one as a DateTimeOffset.
        /// </summary>
        [Column(TypeName = "timestamp")]
        public DateTime Hora { get; set; }
        [Column(TypeName = "timestamp")]
        public DateTime Vencimento { get; set; }
        public string? Documento { get; set; }
        public EstadoTransacao Status { get; set; }
    }
}
