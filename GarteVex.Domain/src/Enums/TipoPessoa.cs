/*
 * Individual versus legal entity as 0 and 1, so an unset field means individual.
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Enums
{
    public enum TipoPessoa : short
    {
        [Display(Name = "Física")]
        pFisica = 0,

        [Display(Name = "Jurídica")]
        pJuridica = 1
    }
}
