/*
 * Address kinds numbered from 0, each with a Display name; ePrincipal is 0, so it is also the
 * value of an unset field.
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Enums
{
    public enum TipoEndereco : short
    {
        [Display(Name = "Principal")]
        ePrincipal = 0,

        [Display(Name = "correspondência")]
        eCoorespondencia = 1,

        [Display(Name = "Cobrança")]
        eCobranca = 2,

        [Display(Name = "Entrega")]
        eEntrega = 3,

        [Display(Name = "Trabalho")]
        eTrabalho = 4
    }
}
