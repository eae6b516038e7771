/*
 * Holds two shapes: FilialDTOe, input for a branch linked to a parent company through IdEmpresa,
 * and EnderecoDTO, an address that gives its city and UF as text.
 */
#region Usings
using GarteVex.Domain.Models.Enums;
using System.ComponentModel.DataAnnotations;
#endregion


namespace GarteVex.Application.DTOs.Empresa
{
    public class FilialDTOe
    {
        public Guid IdEmpresa { get; set; }
        public string? CNPJ { get; set; }
        public string? IE { get; set; }
        public string? Nome { get; set; }
        public string? Email { get; set; }
        public string? Telefone { get; set; }
    }
/// <summary>
/// Unlike the input address classes, city and state come as plain text and the street number is
/// called Numero. EmpresaDTO lists its addresses with this type.
/// </summary>
public class EnderecoDTO
    {
        public Guid? Id { get; set; }

        public string? IE { get; set; }
        public TipoEndereco? TipoEndereco { get; set; }
        public string? Logradouro { get; set; }
        public string? Numero { get; set; }
        public string? CEP { get; set; }
        public string? Complemento { get; set; }
        public string? Cidade { get; set; }
        public string? UF { get; set; }
    }
}
