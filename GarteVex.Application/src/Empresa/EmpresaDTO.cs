/*
 * Carries a company's registration, tax settings, site, email, active flag and addresses, with
 * nested lists of administrators, accountants and addresses. The single ids AdministradorId and
 * ContadorId sit beside those lists but never travel in JSON.
 */
#region Usings
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
#endregion

namespace GarteVex.Application.DTOs.Empresa
{
    public class EmpresaDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string? RazaoSocial { get; set; }
        public string? Fantasia { get; set; }
        public string? CPFCNPJ { get; set; }
        public string? IM { get; set; }
        public string? IE { get; set; }
        public int? PerfilSped { get; set; }
        public int? CRT { get; set; }
        public decimal? AliqPIS { get; set; }
        public decimal? AliqCOFINS { get; set; }

        /// <summary>
        /// JsonIgnore keeps this id out of both serialized output and bound request bodies.
        /// NotMapped keeps it off any EF Core model, so only the Administradores list carries
        /// administrators in JSON.
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        public Guid? AdministradorId { get; set; }
        public List<AdministradorDto> Administradores { get; set; }

        [JsonIgnore]
        [NotMapped]
        public Guid? ContadorId { get; set; }
        public List<ContadorDto> Contadores { get; set; }
        public string? Site { get; set; }
        public string? Email { get; set; }
        public bool Ativo { get; set; }
        public List<EnderecoDTO> Enderecos { get; set; }
    }
}
