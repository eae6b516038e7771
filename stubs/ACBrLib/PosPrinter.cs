// Stand-in for the native ACBrLib NFe library (not the real thing): receipt-printer settings
// held as plain values; no printer or port is opened.
namespace ACBrLib.Core.PosPrinter;

public class PosPrinterConfig
{
    public ACBrPosPrinterModelo Modelo { get; set; }
    public string Porta { get; set; } = "";
    public int ColunasFonteNormal { get; set; }
    public int EspacoEntreLinhas { get; set; }
    public int LinhasBuffer { get; set; }
    public int LinhasEntreCupons { get; set; }
    public bool ControlePorta { get; set; }
    public bool CortaPapel { get; set; }
    public bool TraduzirTags { get; set; }
    public bool IgnorarTags { get; set; }
    public PosPaginaCodigo PaginaDeCodigo { get; set; }
}

public enum ACBrPosPrinterModelo { ppTexto }

public enum PosPaginaCodigo { pcNone }
