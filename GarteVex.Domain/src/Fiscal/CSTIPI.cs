using System;

namespace GarteVex.Domain.Models.Fiscal
{
    /// <summary>
    /// Reference row for an IPI status code, with the code kept as text.
    /// </summary>
    public class CSTIPI : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// Text rather than number, so leading zeros in the code are kept.
        /// </summary>
        public string? Codigo { get; set; } // Código CF de 3 dígitos
        public string? Nome { get; set; } // Descrição da CSTIPI
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; } // Excluído
        public bool Sincronizado { get; set; } // Atualizado
    }
}
