using System;

namespace GarteVex.Domain.Models.Geral
{
    /// <summary>
    /// Card brand with its tBand code and operator.
    /// </summary>
    public class Bandeira : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string tBand { get; set; }
        public string? Operadora { get; set; }
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
}
