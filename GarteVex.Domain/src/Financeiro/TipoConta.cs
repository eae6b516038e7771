/*
 * Named account type; JsonIgnore drops the three status fields from JSON, so serialized output
 * carries only Id, Numero and Nome.
 */
using System;
using System.Text.Json.Serialization;

namespace GarteVex.Domain.Models.Financeiro
{
    public class TipoConta : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string Nome { get; set; }
        [JsonIgnore]
        public bool Ativo { get; set; } = true;
        [JsonIgnore]
        public bool? Excluido { get; set; } = false;
        [JsonIgnore]
        public bool? Sincronizado { get; set; } = false;

    }
}
