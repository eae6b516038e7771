using System;
using System.ComponentModel.DataAnnotations;
using GarteVex.Domain.Models.Cadastros;

namespace GarteVex.Domain.Models.Produtos
{
    /// <summary>
    /// Price table of one company, with optional expiry and promotion dates.
    /// </summary>
    public class TabPreco : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid EmpresaId { get; set; }
        public virtual Empresa? Empresa { get; set; }
        [MaxLength(60)]
        public string Nome { get; set; }
        /// <summary>
        /// Nothing here requires a date when Expira or Promocao is set.
        /// </summary>
        public bool Expira { get; set; }
        public DateTime? DataExpira { get; set; }
        public bool Promocao { get; set; }
        public DateTime? DataIniPromo { get; set; }
        public DateTime? DataFimPromo { get; set; }
        /// <summary>
        /// Unlike most entities here, these three flags are non-nullable.
        /// </summary>
        public bool Ativo { get; set; } = true;
        public bool Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
}
