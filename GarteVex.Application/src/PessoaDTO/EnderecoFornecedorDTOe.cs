/*
 * Has the same fields as EnderecoClienteDTOe without the Swagger descriptions. It is tied to a
 * person by PessoaId, with city and neighbourhood given as ids.
 */
#region Usings
using GarteVex.Domain.Models.Enums;
using System.ComponentModel.DataAnnotations;
#endregion

namespace GarteVex.Application.DTOs.PessoaDTO
{
    public class EnderecoFornecedorDTOe
    {
        public Guid? Id { get; set; }
        public Guid PessoaId { get; set; }
        public string? IE { get; set; }
        public TipoEndereco? TipoEndereco { get; set; }
        public string? Logradouro { get; set; }
        public string? EndNum { get; set; }
        public string? CEP { get; set; }
        public string? Complemento { get; set; }
        public Guid? CidadeId { get; set; }
        public Guid? BairroId { get; set; }
    }
}
