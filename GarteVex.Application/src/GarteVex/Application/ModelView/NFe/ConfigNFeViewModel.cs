namespace GarteVex.Application.ModelView.NFe
{
    /// <summary>
    /// NFe settings posted to the configurar and enviar actions.
    /// </summary>
    public class ConfigNFeViewModel
    {
        public bool MostraSetup { get; set; }
        public bool MostraPreview { get; set; }
        public bool MostraStatus { get; set; }
        public string? PathPDF { get; set; }
        public string? NomeDocumento { get; set; }
        public bool AtualizarXMLCancelado { get; set; }
        public bool ExibirErroSchema { get; set; }
        public Guid EmpresaId { get; set; }
    }
}
