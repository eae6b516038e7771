/*
 * Input for one company address, tied to the company by EmpresaId, with city and neighbourhood
 * given as ids rather than names. Id is nullable, so a request may leave it out.
 */
#region Usings
using GarteVex.Domain.Models.Enums;
using System.ComponentModel.DataAnnotations;
#endregion


namespace GarteVex.Application.DTOs.Empresa
{
    public class EnderecoEmpresaDTOe
    {
        public Guid? Id { get; set; }
        public Guid EmpresaId { get; set; }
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
