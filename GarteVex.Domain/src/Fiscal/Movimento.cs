/*
 * Movement definition for one company that pairs a TipoMovimento with a TipoOperacao and may point
 * to two CFOP rows, CFOPDentro and CFOPFora, each through its own nullable key. Its status fields
 * are all nullable, starting as active, not excluded and not synchronized.
 */
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Enums;
using System;

namespace GarteVex.Domain.Models.Fiscal
{
    public class Movimento : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }

        public Guid EmpresaId { get; set; }

        public virtual Empresa? Empresa { get; set; }

        public string? Nome { get; set; }

        public TipoMovimento TipoMovimento { get; set; }

        public TipoOperacao TipoOperacao { get; set; }

        public Guid? CFOPDentroId { get; set; }

        public virtual CFOP? CFOPDentro { get; set; }

        public Guid? CFOPForaId { get; set; }

        public virtual CFOP? CFOPFora { get; set; }

        public bool? MovEstoque { get; set; }

        public string? Observacao { get; set; }

        public bool? Ativo { get; set; } = true; 

        public bool? Excluido { get; set; } = false; 

        public bool? Sincronizado { get; set; } = false;
    }
}
