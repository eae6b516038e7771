/*
 * Holds one NCM code row. Nacional, Importado, Estadual and Municipal are nullable decimals, while
 * VigenciaInicio, VigenciaFim and Versao stay raw strings with no date parsing here. Ativo starts
 * true.
 */
namespace GarteVex.Application.DTOs
{
    public class NCMDto
    {
        public string? Codigo { get; set; }
        public int? Ex { get; set; }
        public int? Tipo { get; set; }
        public string? Descricao { get; set; }
        public decimal? Nacional { get; set; }
        public decimal? Importado { get; set; }
        public decimal? Estadual { get; set; }
        public decimal? Municipal { get; set; }
        public string? VigenciaInicio { get; set; }
        public string? VigenciaFim { get; set; }
        public string? Versao { get; set; }
        public string? Fonte { get; set; }
        public bool Ativo { get; set; } = true;
    }
}
