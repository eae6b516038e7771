/*
 * Input for one cash-register movement, tied to a register, a history entry and a payment
 * condition, with value, installment and due date.
 */
#region<Usings>
using GarteVex.Domain.Models.Enums;

#endregion

namespace GarteVex.Application.DTOs.Financeiro
{
    public class CaixaMovDTOe
    {
        public Guid CaixaId { get; set; }
        public Guid HistoricoId { get; set; }
        public Guid CondicaoId { get; set; }
        public decimal Valor { get; set; }
        public int Parcela { get; set; }
        public DateTime Vencimento { get; set; }
        public string? Documento { get; set; }
        public EstadoTransacao Status { get; set; }
        /// <summary>
        /// The default is taken when the object is built, so a body that leaves Data out gets the
        /// UTC time at which it was deserialized.
        /// </summary>
        public DateTimeOffset Data { get; set; } = DateTimeOffset.UtcNow;
        public Guid? VendaId { get; set; }
        public string? Observacao { get; set; }
    }
}
