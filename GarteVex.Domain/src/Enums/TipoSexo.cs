/*
 * Sex codes 0 and 1 with Display names; an unset field defaults to eMasculino, the 0 member.
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Enums
{
    public enum TipoSexo : short
    {

        [Display(Name = "Masculino")]
        eMasculino = 0,


        [Display(Name = "Feminino")]
        eFeminino = 1
    }
}
