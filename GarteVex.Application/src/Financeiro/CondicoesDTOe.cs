/*
 * Input for a payment condition linked to a payment form by FormaId. Every other setting is
 * nullable, so a request may leave any of them unset, unlike the output shape.
 */
namespace GarteVex.Application.DTOs.Financeiro
{
    public class CondicoesDTOe
    {
        public string? Nome { get; set; }
        public Guid FormaId { get; set; }
        public bool? Cartao { get; set; }
        public bool? Cheque { get; set; }
        public bool? Duplicata { get; set; }
        public bool? Dinheiro { get; set; }
        public bool? Pix { get; set; }
        public int? MaxParcelas { get; set; }
        public int? DiasTolerancia { get; set; }
        public decimal? AcrescimoVenc { get; set; }
        public bool? PermitirDesc { get; set; }
        public decimal? DescontoMax { get; set; }
    }
}
