#region<Usings>
using GarteVex.Application.DTOs.Interfaces;
using GarteVex.Domain.Models.Enums;
using GarteVex.Domain.Models.Financeiro;
using System.ComponentModel.DataAnnotations;
#endregion

namespace GarteVex.Application.DTOs.Financeiro
{
#if SWAGGER
    /// <summary>
    /// SWAGGER: Classe que carrega informações de caixas abertos na sessão
    /// </summary>
#endif
    public class CaixaMovDTOs
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid CaixaId { get; set; }
        public Guid HistoricoId { get; set; }
        public Guid CondicaoId { get; set; }
        public decimal Valor { get; set; }
        public int Parcela { get; set; }
        public DateTime Vencimento { get; set; }
        [MaxLength(30)]
        public string? Documento { get; set; }
        public EstadoTransacao Status { get; set; }
        public DateTimeOffset Data { get; set; } = DateTimeOffset.UtcNow;
        public Guid? VendaId { get; set; }
        public string? Observacao { get; set; }
    }
}
