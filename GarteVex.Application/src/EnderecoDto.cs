/*
 * Every field is nullable, including Id and the TipoEndereco enum, so a partial address can be
 * carried. Numero here is a string, unlike the int Numero on the other DTOs.
 */
using GarteVex.Domain.Models.Enums;
using System;
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Application.DTOs
{
    public class EnderecoDto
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
