/*
 * Carries an NFe access key and the justification for cancelling it.
 */
namespace GarteVex.Application.DTOs.NFe
{
    public class NFeCancelaDTOe
    {
        public string? chave { get; set; }
        public string? justificativa { get; set; }
    }
}
