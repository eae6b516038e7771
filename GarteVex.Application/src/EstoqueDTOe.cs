/*
 * Stock balance for one ProdutoId at one LocalEstoqueId, carrying the domain LocalEstoque entity
 * itself. EstoqueDTOs is the variant that carries Produto and Local as strings instead.
 */
using GarteVex.Application.DTOs.Interfaces;
using GarteVex.Domain.Models.Produtos;
using System;
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Application.DTOs
{
    public class EstoqueDTOe : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid ProdutoId { get; set; }  // Chave estrangeira para Produto
        public Guid LocalEstoqueId { get; set; } // Chave estrangeira para LocalEstoque
        /// <summary>
        /// May stay null even when LocalEstoqueId is set, because nothing here keeps the entity and
        /// the id in step.
        /// </summary>
        public LocalEstoque? LocalEstoque { get; set; }
        public decimal SaldoInicial { get; set; }
        public decimal SaldoAtual { get; set; }
        public bool Controle { get; set; } = false;
        public bool Reserva { get; set; } = false;
        public decimal EstoqueMax { get; set; }
        public decimal EstoqueMin { get; set; }
        /// <summary>
        /// UtcNow is read when each instance is created, so an object built without a Data value is
        /// stamped with its construction time.
        /// </summary>
        public DateTimeOffset Data { get; set; } = DateTimeOffset.UtcNow;
        public bool? Ativo { get; set; } = true;
        public bool? Excluido { get; set; } = false;
        public bool? Sincronizado { get; set; } = false;
    }
}
