/*
 * Join row pairing one person with one address by their ids; either navigation may be null.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Domain.Models.Cadastros
{
    public class Pessoa_Endereco
    {
        public Guid PessoaId { get; set; }
        public Guid EnderecoId { get; set; }
        public Pessoa? Pessoa { get; set; }
        public Endereco? Endereco { get; set; }
    }
}
