/*
 * Product fields in which Marca, Grupo, Unidade, NCM, CEST, TipoItem and CSTOrigem are held as
 * strings rather than ids.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Application.DTOs.Produto
{
    public class ProdutoDTO
    {
        public Guid Id { get; set; }
        public int Codigo { get; set; }
        /// <summary>
        /// The required modifier makes object initializers set Nome. Codigo is an int kept separate
        /// from the Guid Id.
        /// </summary>
        public required string Nome { get; set; }
        public string? Referencia { get; set; }
        /// <summary>
        /// The MaxLength limits (20 for GTIN, 600 for Complemento) apply only when DataAnnotations
        /// validation runs.
        /// </summary>
        [MaxLength(20)]
        public string? GTIN { get; set; }
        public decimal? PesoLiquido { get; set; }
        public decimal? PesoBruto { get; set; }
        public string? Marca { get; set; }
        public string? Grupo { get; set; }
        public string? Unidade { get; set; }
        public string? NCM { get; set; }
        public string? CEST { get; set; }
        public string? TipoItem { get; set; }
        public string? CSTOrigem { get; set; }
        [MaxLength(600)]
        public string? Complemento { get; set; }

        /// <summary>
        /// These nullable flags start true, false and false, so null appears only if it is
        /// assigned.
        /// </summary>
        public bool? MovEstoque { get; set; } = true;
        public bool? Grade { get; set; } = false;
        public bool? Composicao { get; set; } = false;
    }
}
