/*
 * Output shape that adds visible Id and Numero, a DataMov that defaults to the creation instant in
 * UTC, and a nullable Ativo that starts true.
 */
using GarteVex.Application.DTOs.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Application.DTOs
{
    public class LocalEstoqueDTOs : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        [MaxLength(40)]
        public string? Nome { get; set; }
        public Guid FilialId { get; set; }
        public string? Endereco { get; set; }
        public DateTimeOffset DataMov { get; set; } = DateTimeOffset.UtcNow;
        public bool? Ativo { get; set; } = true;
    }
}
