/*
 * Links a user to a company; the company has a navigation, while the user is kept only as
 * UsuarioId.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Domain.Models.Cadastros
{
    public class UsuarioEmpresa : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }

        /// <summary>
        /// Stamped in UTC when the object is constructed, not when it is saved.
        /// </summary>
        public DateTimeOffset Data { get; set; } = DateTimeOffset.UtcNow;

        public bool Ativo { get; set; } = true;

        public Guid EmpresaId { get; set; }
        public virtual Empresa? Empresa { get; set; }


        public Guid UsuarioId { get; set; }

        /// <summary>
        /// Nullable here, unlike Ativo and Sincronizado, so reads must handle null.
        /// </summary>
        public bool? Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
}
