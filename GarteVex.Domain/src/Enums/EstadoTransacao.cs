/*
 * Transaction states numbered implicitly from 0, so reordering members changes stored values.
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Domain.Models.Enums
{
    public enum EstadoTransacao : short
    {
        Normal,
        Cancelada,
        Fechada,
        Pendente,
        Aberta
    }
}
