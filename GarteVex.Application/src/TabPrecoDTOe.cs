/*
 * Price table input for EmpresaId with an expiry and a promotion window. The DateTime fields are
 * non-nullable, so they hold DateTime.MinValue unless set, even when Expira or Promocao is false.
 */
using GarteVex.Application.DTOs.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace GarteVex.Application.DTOs
{
    public class TabPrecoDTOe : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid EmpresaId { get; set; }
        [MaxLength(60)]
        public string? Nome { get; set; }
        public bool Expira { get; set; }
        public DateTime DataExpira { get; set; }
        public bool Promocao { get; set; }
        public DateTime DataIniPromo { get; set; }
        public DateTime DataFimPromo { get; set; }
    }
}
