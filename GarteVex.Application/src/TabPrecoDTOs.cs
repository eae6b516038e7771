/*
 * Output shape of a price table: the same fields as TabPrecoDTOe plus an Ativo that starts true.
 */
using GarteVex.Application.DTOs.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace GarteVex.Application.DTOs
{
    public class TabPrecoDTOs : IEntityDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid EmpresaId { get; set; }
        [MaxLength(60)]
        public string? Nome { get; set; }
        public bool Expira { get; set; }
        /// <summary>
        /// DisplayFormat changes only how UI helpers that honor it render DataExpira, as
        /// dd-MM-yyyy. JSON serialization ignores it.
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:dd-MM-yyyy}", ApplyFormatInEditMode = true)]
        public DateTime DataExpira { get; set; }
        public bool Promocao { get; set; }
        public DateTime DataIniPromo { get; set; }
        public DateTime DataFimPromo { get; set; }
        public bool Ativo { get; set; } = true;
    }
}
