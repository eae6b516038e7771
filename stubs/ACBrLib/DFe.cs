// Stand-in for the native ACBrLib NFe library (not the real thing): DFe (certificate/SSL/UF)
// settings held as plain values; no certificate store, SSL library or signer is used.
namespace ACBrLib.Core.DFe;

public class DFeConfig
{
    public SSLCryptLib SSLCryptLib { get; set; }
    public SSLHttpLib SSLHttpLib { get; set; }
    public SSLXmlSignLib SSLXmlSignLib { get; set; }
    public string UF { get; set; } = "";
    public string NumeroSerie { get; set; } = "";
}

public enum SSLCryptLib { cryWinCrypt }

public enum SSLHttpLib { httpWinHttp }

public enum SSLXmlSignLib { xsLibXml2 }

public enum SSLType { LT_TLSv1_2 }

// Set by casting the stored integer; the caller names no member.
public enum TipoEmissao { }

// Set by casting the stored integer; the caller names no member.
public enum TipoAmbiente { }
