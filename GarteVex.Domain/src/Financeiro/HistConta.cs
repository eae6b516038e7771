/*
 * History entry keyed by the int HistContaId rather than a Guid, and not an IEntity. Branch, user
 * and payment Condicao are reached only through navigation properties, while NumConta, NumRec,
 * NumCxa, NumLct and NumMov are plain int numbers with no navigation, so this class does not check
 * that they match existing rows.
 */
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Geral;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Domain.Models.Financeiro
{
    public class HistConta
    {
        public int HistContaId { get; set; }
        public virtual Empresa? Filial { get; set; }
        public string? TipoConta { get; set; }
        public int NumConta { get; set; }
        public int NumRec { get; set; }
        public virtual Usuario? Usuario { get; set; }
        [Column(TypeName = "Date")]
        public DateTime? Data { get; set; }
        public decimal? Valor { get; set; }
        public virtual Condicao? Condicao { get; set; }
        public char? Situacao { get; set; }
        public char? TipoRec { get; set; }
        public int CodFilRec { get; set; }
        public int NumCxa { get; set; }
        public int NumLct { get; set; }
        public int NumMov { get; set; }
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
}
