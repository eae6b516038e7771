/*
 * Shared contract for entities: a Guid Id plus an integer Numero, both settable.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Domain.Models
{
    public interface IEntity
    {
        Guid Id { get; set; }
        int Numero { get; set; }
    }
}
