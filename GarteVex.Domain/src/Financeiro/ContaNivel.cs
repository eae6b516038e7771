/*
 * Named account level with a text Nivel and status flags; it does not implement IEntity and has no
 * links to other entities.
 */
using System;

namespace GarteVex.Domain.Models.Financeiro
{
    public class ContaNivel
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public string Nome { get; set; }
        public string Nivel { get; set; }
        public bool Ativo { get; set; } = true; 
        public bool? Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }
}
