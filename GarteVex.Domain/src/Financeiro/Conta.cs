/*
 * Account belonging to one company, optionally flagged as a bank account with an optional Banco
 * reference through Bancoid.
 */
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Geral;
using System;

namespace GarteVex.Domain.Models.Financeiro
{
    public class Conta : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string Nome { get; set; }
        public bool? ContaBancaria { get; set; }
        public Guid EmpresaId { get; set; }
        public  virtual Empresa? Empresa { get; set; }
        public Guid? Bancoid { get; set; }
        public virtual Banco? Banco { get; set; }
        /// <summary>
        /// Agency, account and their check digits are kept as separate strings, so leading zeros
        /// such as "0012" survive.
        /// </summary>
        public string Agencia { get; set; }
        public string DigitoAgencia { get; set; }
        public string NumConta { get; set; }
        public string DigitoConta { get; set; }
        public bool Ativo { get; set; } = true; 
        public bool? Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
}
