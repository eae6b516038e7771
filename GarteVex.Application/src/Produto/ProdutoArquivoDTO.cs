/*
 * Ties a byte array Documento and a nullable int Tipo to a product through ProdutoId. Documento
 * may be null.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Application.DTOs.Produto
{
    public class ProdutoArquivoDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public byte[]? Documento { get; set; }
        public int? Tipo { get; set; }
        public Guid ProdutoId { get; set; }
    }
}
