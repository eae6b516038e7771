/*
 * Ties a numbered movement to its branch, user and cash register; unlike MovimentoItem, it has no
 * Id and no IEntity.
 */
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Enums;
using GarteVex.Domain.Models.Financeiro;

namespace GarteVex.Domain.Models.Movimentos
{
    public class Movimento
    {
        public Empresa Filial { get; set; }
        public int Numero { get; set; }
        public Usuario Usuario { get; set; }
        public Caixa Caixa { get; set; }
    }
}
