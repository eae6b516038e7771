/*
 * Input for an account owned by a company through EmpresaId. It has optional bank, agency and
 * account numbers, and each number is kept apart from its check digit.
 */
namespace GarteVex.Application.DTOs.Financeiro
{
    public class ContasDTOe
    {
        public string? Nome { get; set; }
        public bool? ContaBancaria { get; set; }
        public Guid EmpresaId { get; set; }

        #region Apenas quando ContaBancaria = true
        public Guid? Bancoid
 { get; set; }
        public string? Agencia { get; set; }
        public string? DigitoAgencia { get; set; }
        public string? NumConta { get; set; }
        public string? DigitoConta { get; set; }
        #endregion

    }
}
