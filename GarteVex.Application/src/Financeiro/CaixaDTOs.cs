using GarteVex.Application.DTOs.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Application.DTOs.Financeiro
{
#if SWAGGER
    /// <summary>
    /// SWAGGER: Classe que carrega informações de caixas abertos na sessão
    /// </summary>
#endif
    public class CaixaDTOs : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid UsuarioId { get; set; }
        public Guid EmpresaId { get; set; }
        [NotMapped]
        public DateTimeOffset Abertura { get; set; }
        public DateTimeOffset Fechamento { get; set; }
        public decimal SaldoInicial { get; set; }
        public decimal Entrada { get; set; }
        public decimal Saida { get; set; }
        public decimal SaldoFinal { get; set; }
    }
}
