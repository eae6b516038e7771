/*
 * Certificate record for a company branch, holding the certificate file as raw bytes together with
 * its password, serial number, holder document, issuer and expiry. DataValidade is stored
 * date-only, and Filial has no exposed key field.
 */
using GarteVex.Domain.Models.Cadastros;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Domain.Models.Fiscal
{
    public class Certificado : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Empresa Filial { get; set; }
        public string? CPFCNPJ { get; set; }
        public string? NumSerie { get; set; }
        public string senha { get; set; }
        [Column(TypeName = "Date")]
        public DateTime? DataValidade { get; set; }
        public string? UF { get; set; }
        public string? Certificadora { get; set; }
        public Byte[]? Arquivo { get; set; }
        public bool Ativo { get; set; } = true;
        public bool Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
}
