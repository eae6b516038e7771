/*
 * Movement kinds stored as short; only eNFe has an explicit value of 0, the rest follow in order,
 * and each Display name starts with its number.
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Enums
{
    public enum TipoMovimento : short
    {
        [Display(Name = "0 - Nota Fiscal")]
        eNFe = 0,

        /// <summary>
        /// Implicit numbering makes this 1 and eOutrosAjustes 11, matching the Display prefixes;
        /// inserting or reordering members breaks that match and changes stored values.
        /// </summary>
        [Display(Name = "1 - Vendas")]
        eVenda,

        [Display(Name = "2 - Compras")]
        eCompra,

        [Display(Name = "3 - Retornos")]
        eRetorno,

        [Display(Name = "4 - Remessas")]
        eRemessa,

        [Display(Name = "5 - Devoluções")]
        eDevolucao,

        [Display(Name = "6 - Bonificações")]
        eBonificacao,

        [Display(Name = "7 - Transferências")]
        eTransferencia,

        [Display(Name = "8 - Percas")]
        ePercas,

        [Display(Name = "9 - Exportação")]
        eExportacao,

        [Display(Name = "10 - Entrega Futura")]
        eEntregaFutura,

        [Display(Name = "11 - Ajustes/Complementos")]
        eOutrosAjustes
    }
}
