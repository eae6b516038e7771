/*
 * Chart-of-accounts node for one company, classified by a TipoConta and arranged as a tree through
 * IdPai, Pai and Filhos.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using GarteVex.Domain.Models.Cadastros;

namespace GarteVex.Domain.Models.Financeiro
{
    public class PlanoConta : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? Nome { get; set; }
        public Guid EmpresaId { get; set; }
        public virtual Empresa? Empresa { get; set; }
        public string? Codigo { get; set; }
        public Guid TipoContaId { get; set; }
        public TipoConta? TipoConta { get; set; }
        public int Nivel { get; set; }
        /// <summary>
        /// IdPai starts as Guid.Empty rather than null, so a new node carries an empty key until a
        /// parent is assigned.
        /// </summary>
        public Guid? IdPai { get; set; } = Guid.Empty;
        public virtual PlanoConta? Pai { get; set; } // Navegação para o pai
        /// <summary>
        /// Filhos starts as an empty list, so children can be added without a null check.
        /// </summary>
        public virtual ICollection<PlanoConta>? Filhos { get; set; } = new List<PlanoConta>(); // Navegação para filhos
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool Sincronizado { get; set; } 
    }
}
