/*
 * Sale operation status: normal is 0 and cancelled is 1, so an unset value reads as normal.
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Enums
{
    public enum TipoOperacaoVDA : short
    {
        eNormal = 0,
        eCancelado = 1
    }
}
