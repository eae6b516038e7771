using System;

namespace GarteVex.Domain.Models.Fiscal
{
    /// <summary>
    /// Row for an NCM code with its tax rates for national, imported, state and municipal use.
    /// </summary>
    public class NCM : IEntity
    {
        public Guid Id { get; set; }  // Chave primária
        public int Numero { get; set; }  
        public string? Codigo { get; set; }  // Código NCM
        /// <summary>
        /// Nullable, so a row without an exception number stays distinct from zero.
        /// </summary>
        public int? Ex { get; set; }  // Existência (valor numérico)
        public int? Tipo { get; set; }  // Tipo (valor inteiro)
        public string? Descricao { get; set; }  // Descrição do NCM
        public decimal? Nacional { get; set; }  // Alíquota nacional
        public decimal? Importado { get; set; }  // Alíquota importado
        public decimal? Estadual { get; set; }  // Alíquota estadual
        public decimal? Municipal { get; set; }  // Alíquota municipal
        /// <summary>
        /// Validity bounds are kept as text, so comparing them as dates needs parsing first.
        /// </summary>
        public string? VigenciaInicio { get; set; }  // Início da vigência
        public string? VigenciaFim { get; set; }  // Fim da vigência
        public string? Versao { get; set; }  // Versão do NCM
        public string? Fonte { get; set; }  // Fonte de origem (Receita Federal, etc.)
        public bool Ativo { get; set; } = true;  // Status do registro
        /// <summary>
        /// Deletion is logical: rows stay in the table and are flagged here.
        /// </summary>
        public bool? Excluido { get; set; } = false;  // Indica exclusão lógica
        public bool Sincronizado { get; set; } 
    }
}
