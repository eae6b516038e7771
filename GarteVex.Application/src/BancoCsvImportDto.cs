/*
 * Receives CodBan, Nome and Site as nullable strings. Ativo starts true, so a row that leaves it
 * unset counts as active.
 */
namespace GarteVex.Application.DTOs
{
    public class BancoCsvImportDto
    {
        public string? CodBan { get; set; }
        public string? Nome { get; set; }
        public string? Site { get; set; }
        public bool Ativo { get; set; } = true;
    }
}
