/*
 * A reduced person shape with name, document numbers, ICMS type, birth date and complement, none
 * of them required.
 */
#region Usings
using Swashbuckle.AspNetCore.Annotations;
using GarteVex.Domain.Models.Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
#endregion


namespace GarteVex.Application.DTOs.PessoaDTO
{
    public class ClienteSimplesDTO
    {
        public Guid? Id { get; set; }
        public string? Nome { get; set; }
        [MaxLength(80)]
        public string? CPFCNPJ { get; set; }
        public string? RGIE { get; set; }
        public TipoICMS TipoICMS { get; set; }
        /// <summary>
        /// DisplayFormat applies the yyyy-MM-dd pattern in edit mode too, and the Swagger schema
        /// marks the field as a date.
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:yyyy-MM-dd}", ApplyFormatInEditMode = true)]
        [SwaggerSchema(Format = "date", Description = "Format: dd-MM-yyyy")]
        public DateTime? DataNasc { get; set; }
        public string? Complemento { get; set; }
    }
}
