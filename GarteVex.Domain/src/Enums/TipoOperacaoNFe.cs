/*
 * Lists the kinds of fiscal note operation, numbered 1 to 11, each with a DataAnnotations Display
 * name that repeats its number before the label.
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Enums;

public enum TipoOperacaoNFe
{
    [Display(Name = "1 - Vendas")]
    eVenda = 1,
    [Display(Name = "2 - Compras")]
    eCompra = 2,
    [Display(Name = "3 - Retornos")]
    eRetorno = 3,
    [Display(Name = "4 - Remessas")]
    eRemessa = 4,
    [Display(Name = "5 - Devoluções")]
    eDevolucao = 5,
    [Display(Name = "6 - Bonificações")]
    eBonificacao = 6,
    [Display(Name = "7 - Transferências")]
    eTransferencia = 7,
    [Display(Name = "8 - Percas")]
    ePercas = 8,
    [Display(Name = "9 - Exportação")]
    eExportacao = 9,
    [Display(Name = "10 - Entrega Futura")]
    eEntregaFutura = 10,
    /// <summary>
    /// Code 11 groups adjustments and complements into a single operation kind.
    /// </summary>
    [Display(Name = "11 - Ajustes/Complementos")]
    eOutrosAjustes = 11,
}
