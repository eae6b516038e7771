/*
 * The required modifier forces every object initializer to set CPFCNPJ and Certificado64. Only
 * Senha may be left null.
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Application.DTOs
{
    public class CertificadoDto
    {
        public required string CPFCNPJ { get; set; }
        public string? Senha { get; set; }
        public required string Certificado64 { get; set; }
    }
}
