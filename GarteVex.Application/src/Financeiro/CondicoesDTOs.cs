/*
 * Output shape of a payment condition, which names its form in Forma instead of giving an id. Its
 * flags and limits are non-nullable, so an unset value reads as false or zero.
 */
namespace GarteVex.Application.DTOs.Financeiro
{
    public class CondicoesDTOs
    {
        public Guid Id { get; set; }
        public string? Nome { get; set; }
        public string? Forma { get; set; }
        public bool Cartao { get; set; }
        public bool Cheque { get; set; }
        public bool Duplicata { get; set; }
        public bool Dinheiro { get; set; }
        public bool Pix { get; set; }
        public int MaxParcelas { get; set; }
        public int DiasTolerancia { get; set; }
        public decimal AcrescimoVenc { get; set; }
        public bool PermitirDesc { get; set; }
        public decimal DescontoMax { get; set; }
    }
}
