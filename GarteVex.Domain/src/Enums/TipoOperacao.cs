/*
 * Direction of a movement: entry is 0 and exit is 1, stored as short.
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Enums
{
    public enum TipoOperacao : short
    {
        eEntrada = 0,

        eSaida = 1
    }
}
