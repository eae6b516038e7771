/*
 * Input shape for a stock location. Id and Numero are JsonIgnore, so a client supplies only Nome,
 * FilialId and Endereco.
 */
using GarteVex.Application.DTOs.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace GarteVex.Application.DTOs
{
    public class LocalEstoqueDTOe : IEntityDTO
    {
        [JsonIgnore]
        public Guid Id { get; set; }
        [JsonIgnore]
        public int Numero { get; set; }
        /// <summary>
        /// MaxLength(40) is checked only when DataAnnotations validation runs, not on assignment.
        /// </summary>
        [MaxLength(40)]
        public string? Nome { get; set; }
        public Guid FilialId { get; set; }
        public string? Endereco { get; set; }
    }
}
