/*
 * Contract for DTOs that expose both a Guid Id and an int Numero.
 */
namespace GarteVex.Application.DTOs.Interfaces
{
    public interface IEntityDTO
    {
        Guid Id { get; set; }
        int Numero { get; set; }
    }
}
