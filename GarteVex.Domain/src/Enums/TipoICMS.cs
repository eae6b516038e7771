/*
 * ICMS taxpayer categories; the values jump from 2 to 9, so the codes are not consecutive.
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Enums
{
    public enum TipoICMS : short
    {
        eContribuinteICMS = 1,
        eContribuinteIsento = 2,
        eNaoContribuinte = 9
    }
}
