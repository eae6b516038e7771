/*
 * Transaction type definition with single-character EntSai, Estoque, Comissao and Financeiro
 * settings, nullable flags for who may use it and what it generates, and two CFOP strings. It
 * carries both an int TransacaoId and the Guid Id, and a Historico reference with no exposed key
 * field.
 */
using System;

namespace GarteVex.Domain.Models.Financeiro
{
    public class Transacao : IEntity
    {
        public int TransacaoId { get; set; }
        public int Descricao { get; set; }
        public char EntSai { get; set; }
        public char Estoque { get; set; }
        public char Comissao { get; set; }
        public char Financeiro { get; set; }
        public string? Tipo { get; set; }
        public bool? EfetuadaClientes { get; set; }
        public bool? EfetuadaFornecedores { get; set; }
        public bool? EfetuadaFiliais { get; set; }
        public bool? AutorizacaoGerente { get; set; }
        public bool? GerarLote { get; set; }
        public bool? GerarSerial { get; set; }  
        public string? CFOP { get; set; }
        public string? CFOP_FORA { get; set; }

        public Historico Historico { get; set; }

        public Guid Id { get; set; }
        public int Numero { get; set; }
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
}
