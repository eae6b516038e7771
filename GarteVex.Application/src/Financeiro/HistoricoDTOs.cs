/*
 * Output shape of a history entry, with the same fields as the input plus its Id and an Ativo
 * flag.
 */
namespace GarteVex.Application.DTOs.Financeiro
{
    public class HistoricoDTOs
    {
        public Guid Id { get; set; }
        public string? Nome { get; set; }
        public int Tipo { get; set; }
        public Guid ContaEntId { get; set; }
        public Guid ContaSaiId { get; set; }
        public bool TrocoInicial { get; set; }
        public bool Ativo { get; set; }
    }
}
