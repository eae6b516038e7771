/*
 * Marital status codes stored as short and numbered from 1, so 0 matches no member.
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Enums
{
    public enum EstadoCivil : short
    {
        eSolteiro = 1,
        eCasado = 2,
        eDivorciado = 3,
        eViúvo = 4,
        eSeparado = 5,
        eEstável = 6
    }
}
