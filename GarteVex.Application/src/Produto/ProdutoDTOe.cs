/*
 * Input for a product keyed by Codigo rather than Numero, so it does not implement IEntityDTO.
 * Nome is required and GrupoId is a non-nullable id, while the other references are optional ids.
 */
#region<Usings>
using System.ComponentModel.DataAnnotations;
#endregion

namespace GarteVex.Application.DTOs.Produto
{
    public class ProdutoDTOe
    {
        public Guid Id { get; set; }
        public int Codigo { get; set; }
        /// <summary>
        /// The required modifier forces object initializers to set Nome, and System.Text.Json
        /// rejects a body that omits it.
        /// </summary>
        public required string Nome { get; set; }
        public string? Referencia { get; set; }
        [MaxLength(20)]
        public string? GTIN { get; set; }
        public decimal? PesoLiquido { get; set; }
        public decimal? PesoBruto { get; set; }
        public Guid? MarcaId { get; set; }
        public Guid GrupoId { get; set; }
        public Guid? UnidadeId { get; set; }
        public Guid? NCMId { get; set; }
        public Guid? CESTId { get; set; }
        public Guid? TipoItemId { get; set; }
        public Guid? CSTOrigemId { get; set; }
        [MaxLength(600)]
        public string? Complemento { get; set; }
        /// <summary>
        /// When a body leaves them out, MovEstoque defaults to true while Grade and Composicao
        /// default to false.
        /// </summary>
        public bool? MovEstoque { get; set; } = true;
        public bool? Grade { get; set; } = false;
        public bool? Composicao { get; set; } = false;
    }
}
