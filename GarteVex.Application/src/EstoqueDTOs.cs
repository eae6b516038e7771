/*
 * Same balance fields as EstoqueDTOe, but the product and the location are flattened to Produto
 * and Local strings beside their ids.
 */
using GarteVex.Application.DTOs.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Application.DTOs
{
    public class EstoqueDTOs : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid ProdutoId { get; set; }  // Chave estrangeira para Produto
        public String? Produto { get; set; }
        public Guid LocalEstoqueId { get; set; } // Chave estrangeira para LocalEstoque
        public String? Local { get; set; }
        /// <summary>
        /// Balances and limits are non-nullable decimals, so missing values read 0. Nothing checks
        /// that SaldoAtual falls between EstoqueMin and EstoqueMax.
        /// </summary>
        public decimal SaldoInicial { get; set; }
        public decimal SaldoAtual { get; set; }
        public bool Controle { get; set; } = false;
        public bool Reserva { get; set; } = false;
        public decimal EstoqueMax { get; set; }
        public decimal EstoqueMin { get; set; }
        public DateTimeOffset Data { get; set; } = DateTimeOffset.UtcNow;
        /// <summary>
        /// These nullable flags start true, false and false, but a null can still be assigned
        /// explicitly.
        /// </summary>
        public bool? Ativo { get; set; } = true;
        public bool? Excluido { get; set; } = false;
        public bool? Sincronizado { get; set; } = false;
    }
}
