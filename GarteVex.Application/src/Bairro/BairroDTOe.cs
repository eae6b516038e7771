#region<Usings Of BairroDTOe used Empresa, PessoaNormal and ClienteProp>
using GarteVex.Application.DTOs.Interfaces;
using GarteVex.Domain.Models.Geral;
using System.ComponentModel.DataAnnotations;
#endregion

namespace GarteVex.Application.DTOs.Bairro
{
#if SWAGGER
    /// <summary>
    /// SWAGGER: Dados necessários para inserir um bairro no banco de dados
    /// </summary>
#endif
    public class BairroDTOe : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        [MaxLength(255)]
        public string Nome { get; set; }
        [MaxLength(9)]
        public string? CEP { get; set; }
        public Guid? CidadeId { get; set; }
        public bool? Ativo { get; set; } = true;
    }
}
