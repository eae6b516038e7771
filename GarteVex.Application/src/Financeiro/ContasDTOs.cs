/*
 * Output shape of an account. To the input fields it adds the record id, the company's name and
 * CNPJ, the bank's name and an Ativo flag.
 */
namespace GarteVex.Application.DTOs.Financeiro
{
    public class ContasDTOs
    {
        /* Contas: Nome, ContaBancaria, EmpresaId, BancoId, Empresa, Agência, Conta */
        public Guid Id { get; set; }
        public string? Nome { get; set; }
        public bool? ContaBancaria { get; set; }
        public Guid EmpresaId { get; set; }
        public string? Empresa { get; set; }
        public string? CNPJEmpresa { get; set; }
        public Guid? BancoId { get; set; }
        public string? Banco { get; set; }
        public string? Agencia { get; set; }
        public string? DigitoAgencia { get; set; }
        public string? NumConta { get; set; }
        public string? DigitoConta { get; set; }
        /// <summary>
        /// A plain bool, so output always carries a value for it, false when it was never set.
        /// </summary>
        public bool Ativo { get; set; }

    }
}
