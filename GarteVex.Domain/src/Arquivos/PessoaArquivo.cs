/*
 * Holds one binary document linked to a person through PessoaId, with status flags; a new instance
 * starts active, not deleted and not synchronized.
 */
using GarteVex.Domain.Models.Cadastros;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Domain.Models.Arquivos
{
    public class PessoaArquivo : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public byte[]? Documento { get; set; }

        public int? Tipo { get; set; }
        public bool Ativo { get; set; } = true;
        public bool Excluido { get; set; }
        public bool Sincronizado { get; set; }

        public Guid PessoaId { get; set; }
        /// <summary>
        /// NotMapped leaves this navigation out of the mapped model, so only PessoaId stores the
        /// link.
        /// </summary>
        [NotMapped]
        public Pessoa Pessoa { get; set; }
    }
}
