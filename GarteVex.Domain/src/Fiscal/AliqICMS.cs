/*
 * A row is identified by its UF string and holds one non-nullable decimal for each of the 27
 * two-letter columns, so reading a value takes the row's UF plus a column name, for example row UF
 * "SP" then property RJ. Unset columns read as 0, and the class has no Numero or status fields and
 * does not implement IEntity.
 */
using System;

namespace GarteVex.Domain.Models.Fiscal
{
    public class AliqICMS
    {
        public Guid Id { get; set; }
        public string? UF { get; set; }
        public decimal AC { get; set; }
        public decimal AL { get; set; }
        public decimal AM { get; set; }
        public decimal AP { get; set; }
        public decimal BA { get; set; }
        public decimal CE { get; set; }
        public decimal DF { get; set; }
        public decimal ES { get; set; }
        public decimal GO { get; set; }
        public decimal MA { get; set; }
        public decimal MG { get; set; }
        public decimal MS { get; set; }
        public decimal MT { get; set; }
        public decimal PA { get; set; }
        public decimal PB { get; set; }
        public decimal PE { get; set; }
        public decimal PI { get; set; }
        public decimal PR { get; set; }
        public decimal RJ { get; set; }
        public decimal RN { get; set; }
        public decimal RO { get; set; }
        public decimal RR { get; set; }
        public decimal RS { get; set; }
        public decimal SC { get; set; }
        public decimal SE { get; set; }
        public decimal SP { get; set; }
        public decimal TO { get; set; }
    }
}
