/*
 * Identifies a movement item by a Guid Id and an integer Numero.
 */
using System;

namespace GarteVex.Domain.Models.Movimentos
{
    public class MovimentoItem : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
    }
}
