#region Usings
using GarteVex.Application.DTOs.Interfaces;
using GarteVex.Domain.Models.Geral;
using System.ComponentModel.DataAnnotations;
#endregion

namespace GarteVex.Application.DTOs.Bairro
{
#if SWAGGER
    /// <summary>
    /// SWAGGER: Bairro (nome, cep, cidade), referencia Empresa, PessoaNormal e ClienteProp
    /// </summary>
#endif
    public class BairroDTOs : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        [MaxLength(255)]
        public string Nome { get; set; }
        [MaxLength(9)]
        public string? CEP { get; set; }
        public virtual Cidade Cidade { get; set; }
        public bool? Ativo { get; set; } = true;
    }
}
