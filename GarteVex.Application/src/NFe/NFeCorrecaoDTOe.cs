/*
 * Carries an NFe key and a justification text, the same shape as the cancel request.
 */
namespace GarteVex.Application.DTOs.NFe
{
    public class NFeCorrecaoDTOe
    {
        public string? chave { get; set; }
        public string? justificativa { get; set; }
    }
}
