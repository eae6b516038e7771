/*
 * Input for opening a cash register, tied to a user and a company by id. CondicaoId is the only
 * optional reference.
 */
#region<Usings>
using GarteVex.Application.DTOs.Interfaces;
using GarteVex.Domain.Models.Financeiro;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace GarteVex.Application.DTOs.Financeiro
{
    public class CaixaDTOe : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid UsuarioId { get; set; }
        public Guid EmpresaId { get; set; }
        public Guid? CondicaoId { get; set; }
        // Saldo inicial do caixa diário
        public decimal SaldoInicial { get; set; }
    }
}
