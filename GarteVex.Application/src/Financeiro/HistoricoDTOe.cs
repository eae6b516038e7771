/*
 * Input for a history entry with an int type, entry and exit account ids, and a TrocoInicial flag.
 */
namespace GarteVex.Application.DTOs.Financeiro
{
    public class HistoricoDTOe
    {
        public string? Nome { get; set; }
        public int Tipo { get; set; }
        public Guid ContaEntId { get; set; }
        public Guid ContaSaiId { get; set; }
        public bool TrocoInicial { get; set; }
    }
}
