/*
 * Two shapes of the same record: CorDTOe hides Id and Numero from JSON, while CorDTOs exposes them
 * alongside Nome.
 */
using GarteVex.Application.DTOs.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace GarteVex.Application.DTOs
{
    public class CorDTOe : IEntityDTO
    {
        /// <summary>
        /// System.Text.Json skips JsonIgnore members in both directions, so a request body cannot
        /// set Id or Numero. They stay Guid.Empty and 0 until code assigns them.
        /// </summary>
        [JsonIgnore]
        public Guid Id { get; set; }
        [JsonIgnore]
        public int Numero { get; set; }
        public string? Nome { get; set; }

    }

    public class CorDTOs : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? Nome { get; set; }
    }
}
