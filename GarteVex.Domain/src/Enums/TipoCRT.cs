/*
 * Tax regime codes 1 to 3 stored as short, each with a Display name for presentation.
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Enums
{
    public enum TipoCRT : short
    {
        [Display(Name = "Simples Nacional")]
        eSimplesNacional = 1,

        [Display(Name = "Lucro Presumido")]
        eLucroPresumido = 2,

        [Display(Name = "Lucro Real")]
        eLucroReal = 3
    }
}
