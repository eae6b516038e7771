// Stand-in for the native ACBrLib NFe library (not the real thing): these are plain settable
// properties that only hold what the caller assigns; nothing is sent to a native library.
using ACBrLib.Core.DFe;
using ACBrLib.Core.NFe;
using ACBrLib.Core.PosPrinter;

namespace ACBrLib.NFe;

public class NFeConfig
{
    public bool AtualizarXMLCancelado { get; set; }
    public bool ExibirErroSchema { get; set; }
    public string FormatoAlerta { get; set; } = "";
    public TipoEmissao FormaEmissao { get; set; }
    public ModeloNFe ModeloDF { get; set; }
    public VersaoNFe VersaoDF { get; set; }
    public bool RetirarAcentos { get; set; }
    public bool SalvarWS { get; set; }
    public string PathSalvar { get; set; } = "";
    public string PathSchemas { get; set; } = "";
    public string IdCSC { get; set; } = "";
    public string CSC { get; set; } = "";
    public SSLType SSLType { get; set; }
    public int Timeout { get; set; }
    public TipoAmbiente Ambiente { get; set; }
    public bool Visualizar { get; set; }
    public bool AjustaAguardaConsultaRet { get; set; }
    public int AguardarConsultaRet { get; set; }
    public int Tentativas { get; set; }
    public int IntervaloTentativas { get; set; }
    public bool SalvarGer { get; set; }
    public bool SepararPorMes { get; set; }
    public bool AdicionarLiteral { get; set; }
    public bool EmissaoPathNFe { get; set; }
    public bool SalvarArq { get; set; }
    public bool SepararPorCNPJ { get; set; }
    public bool SepararPorModelo { get; set; }
    public string PathNFe { get; set; } = "";
    public string PathInu { get; set; } = "";
    public string PathEvento { get; set; } = "";

    public DFeConfig DFe { get; } = new();
    public DANFeConfig DANFe { get; } = new();
    public PosPrinterConfig PosPrinter { get; } = new();
}

public class DANFeConfig
{
    public bool MostraSetup { get; set; }
    public bool MostraPreview { get; set; }
    public bool MostraStatus { get; set; }
    public string PathPDF { get; set; } = "";
    public string NomeDocumento { get; set; } = "";
    public string PathLogo { get; set; } = "";
    public TipoDANFE TipoDANFE { get; set; }

    public NFCeConfig NFCe { get; } = new();
}

public class NFCeConfig
{
    public TipoRelatorioBobina TipoRelatorioBobina { get; set; }
}
