/*
 * Holds one binary document linked to a product, with the same flags as the person file; here the
 * Produto navigation is not marked NotMapped.
 */
using GarteVex.Domain.Models.Produtos;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Domain.Models.Arquivos
{
    public class ProdutoArquivo : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// Nullable, so a record can exist without any file bytes.
        /// </summary>
        public byte[]? Documento { get; set; }

        public int? Tipo { get; set; }
        public bool Ativo { get; set; } = true;
        public bool Excluido { get; set; }
        public bool Sincronizado { get; set; }

        public Guid ProdutoId { get; set; }
        public Produto Produto { get; set; }
    }
}
