/*
 * A file held as raw bytes in memory, tied to a person by PessoaId, with an optional int type.
 */
namespace GarteVex.Application.DTOs.PessoaDTO
{
    public class ArquivoDTO
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public byte[] Documento { get; set; }
        public int? Tipo { get; set; }
        public Guid PessoaId { get; set; }
    }
}
