/*
 * One contact tied to a person by PessoaId, with name, phone, extension, mobile and email. Only
 * the extension, mobile and email have length limits.
 */
#region Usings
using System.ComponentModel.DataAnnotations;
#endregion

namespace GarteVex.Application.DTOs.PessoaDTO
{
    public class ContatoDTO
    {
        public Guid? Id { get; set; }
        public string? Nome { get; set; }
        public string? Telefone { get; set; }
        /// <summary>
        /// An extension longer than 5 characters, such as 123456, fails validation.
        /// </summary>
        [MaxLength(5)]
        public string? Ramal { get; set; }
        [MaxLength(15)] // Restricao tamanho endereco celular
        public string? Celular { get; set; }
        [MaxLength(60)] // Restricao tamanho do endereco email
        public string? Email { get; set; }
        public bool? Principal { get; set; }
        public Guid PessoaId { get; set; }
    }
}
