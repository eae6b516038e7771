using System;
using System.ComponentModel.DataAnnotations;
using GarteVex.Domain.Models.Fiscal;
using GarteVex.Domain.Models.Geral;

namespace GarteVex.Domain.Models.Produtos
{
    /// <summary>
    /// Product with its optional brand, group, unit, tax codes and tax rule.
    /// </summary>
    public class Produto : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// Codigo is separate from Numero and Id, and nothing here makes it unique.
        /// </summary>
        public int Codigo { get; set; }
        [MaxLength(120)]
        public string Nome { get; set; }
        public string? Referencia { get; set; }
        /// <summary>
        /// GTIN is capped at 20 characters; its format is not checked here.
        /// </summary>
        [MaxLength(20)]
        public string? GTIN { get; set; }
        public decimal? PesoLiquido { get; set; }
        public decimal? PesoBruto { get; set; }
        /// <summary>
        /// Every link from MarcaId down to RegraTribId is optional: a nullable key paired with a
        /// nullable navigation.
        /// </summary>
        public Guid? MarcaId { get; set; }
        public virtual Marca? Marca { get; set; }
        public Guid? GrupoId { get; set; }
        public virtual Grupo? Grupo { get; set; }
        public Guid? UnidadeId { get; set; }
        public virtual Unidade? Unidade { get; set; }
        public Guid? NCMId { get; set; }
        public virtual NCM? NCM { get; set; }
        public Guid? CESTId { get; set; }
        public virtual CEST? CEST { get; set; }
        public Guid? TipoItemId { get; set; }
        public virtual TipoItem? TipoItem { get; set; }
        public Guid? CSTOrigemId { get; set; }
        public virtual CSTOrigem? CSTOrigem { get; set; }
        public Guid? RegraTribId { get; set; }
        public virtual RegraTrib? RegraTrib { get; set; }
        [MaxLength(600)]
        public string? Complemento { get; set; }
        /// <summary>
        /// This bool? flag shares its name with the MovEstoque entity type in the same namespace.
        /// </summary>
        public bool? MovEstoque { get; set; }
        public bool? Grade { get; set; }
        public bool? Composicao { get; set; }
        public bool? Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool? Sincronizado { get; set; }
    }
}
