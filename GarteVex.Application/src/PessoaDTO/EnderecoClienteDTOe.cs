/*
 * Input for one address of a person, tied by PessoaId, with city and neighbourhood given as ids.
 * Each property carries a Swagger description for the API documentation.
 */
#region Usings
using Swashbuckle.AspNetCore.Annotations;
using GarteVex.Domain.Models.Enums;
using System.ComponentModel.DataAnnotations;
#endregion


namespace GarteVex.Application.DTOs.PessoaDTO
{
    public class EnderecoClienteDTOe
    {
        [SwaggerSchema(Description = "Id referencial do registro de endereço")]
        public Guid? Id { get; set; }
        /// <summary>
        /// PessoaId is a non-nullable Guid, so a body that omits it deserializes to Guid.Empty
        /// instead of failing.
        /// </summary>
        [SwaggerSchema(Description = "Id da 'pessoa' relacionada ao endereço")]
        public Guid PessoaId { get; set; }
        [SwaggerSchema(Description = "Incrição Estadual da 'pessoa' referenciada ao endereço")]
        public string? IE { get; set; }
        [SwaggerSchema(Description = "Tipo do Endereço")]
        public TipoEndereco? TipoEndereco { get; set; }
        [SwaggerSchema(Description = "Logradouro [rua, avenida, travessa, etc. ]")]
        public string? Logradouro { get; set; }
        [SwaggerSchema(Description = "Numero Endereço")]
        public string? EndNum { get; set; }
        [SwaggerSchema(Description = "CEP (correios) Endereço")]
        public string? CEP { get; set; }
        [SwaggerSchema(Description = "Informação complementar de utilidade ao endereço")]
        public string? Complemento { get; set; }
        /// <summary>
        /// City and neighbourhood are separate optional ids, and nothing in this class checks that
        /// the neighbourhood belongs to the city.
        /// </summary>
        [SwaggerSchema(Description = "Cidade vínculo do endereço")]
        public Guid? CidadeId { get; set; }
        [SwaggerSchema(Description = "Bairro vínculo do endereço")]
        public Guid? BairroId { get; set; }
    }
}
