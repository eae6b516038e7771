// Stand-in for the native ACBrLib NFe library (not the real thing): no tax-authority (SEFAZ)
// web service is contacted and no real DANFE is rendered. ACBrNFe parses the XML it is given,
// answers StatusServico from its own settings, and writes a placeholder PDF.
using System.Text;
using System.Xml;

namespace ACBrLib.NFe;

public class ACBrNFe
{
    private readonly List<XmlDocument> _documentos = new();

    public NFeConfig Config { get; } = new();

    // Parses the XML; a malformed document throws XmlException and nothing is kept.
    public void CarregarXML(string xml)
    {
        var documento = new XmlDocument();
        documento.LoadXml(xml);
        _documentos.Add(documento);
    }

    // Answers from the configured settings only; no tax-authority service is contacted.
    public string StatusServico()
    {
        var resposta = new StringBuilder();
        resposta.AppendLine("[Status]");
        resposta.AppendLine($"Ambiente={Config.Ambiente}");
        resposta.AppendLine($"UF={Config.DFe.UF}");
        resposta.AppendLine($"ModeloDF={Config.ModeloDF}");
        resposta.AppendLine($"VersaoDF={Config.VersaoDF}");
        resposta.AppendLine($"NumeroSerie={Config.DFe.NumeroSerie}");
        resposta.AppendLine("Msg=Local ACBrLib stand-in: no tax-authority (SEFAZ) service was contacted.");
        return resposta.ToString();
    }

    // Writes a one-page placeholder PDF at Path.Combine(Config.DANFe.PathPDF, Config.DANFe.NomeDocumento),
    // adding ".pdf" only when NomeDocumento lacks it.
    public void ImprimirPDF()
    {
        string nome = Config.DANFe.NomeDocumento;
        if (!nome.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
            nome += ".pdf";

        string texto = $"DANFE stand-in (ACBrLib stand-in, not a real DANFE): {DescreverNFe()}";
        File.WriteAllBytes(Path.Combine(Config.DANFe.PathPDF, nome), PdfDeUmaLinha(texto));
    }

    private string DescreverNFe()
    {
        XmlDocument? documento = _documentos.LastOrDefault();
        if (documento == null)
            return "no NFe loaded";

        string? chave = null;
        if (documento.GetElementsByTagName("infNFe", "*").Item(0) is XmlElement infNFe)
        {
            string id = infNFe.GetAttribute("Id");
            chave = id.StartsWith("NFe") ? id[3..] : id;
        }
        if (string.IsNullOrEmpty(chave))
            chave = documento.GetElementsByTagName("chNFe", "*").Item(0)?.InnerText;
        string? numero = documento.GetElementsByTagName("nNF", "*").Item(0)?.InnerText;

        if (string.IsNullOrEmpty(chave) && string.IsNullOrEmpty(numero))
            return "loaded XML names no NFe key or number";
        return $"NFe chave {(string.IsNullOrEmpty(chave) ? "-" : chave)}, numero {(string.IsNullOrEmpty(numero) ? "-" : numero)}";
    }

    // Minimal valid PDF: catalog, pages, one A4 page, Helvetica, one line of text, exact xref offsets.
    private static byte[] PdfDeUmaLinha(string texto)
    {
        var seguro = new StringBuilder();
        foreach (char c in texto)
        {
            if (c == '(' || c == ')' || c == '\\') seguro.Append('\\').Append(c);
            else seguro.Append(c >= 32 && c < 127 ? c : '?');
        }
        string conteudo = $"BT /F1 9 Tf 40 800 Td ({seguro}) Tj ET";

        string[] objetos =
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            $"<< /Length {conteudo.Length} >>\nstream\n{conteudo}\nendstream",
        };

        var pdf = new StringBuilder("%PDF-1.4\n");
        var posicoes = new List<int>();
        for (int i = 0; i < objetos.Length; i++)
        {
            posicoes.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{objetos[i]}\nendobj\n");
        }
        int xref = pdf.Length;
        pdf.Append($"xref\n0 {objetos.Length + 1}\n0000000000 65535 f \n");
        foreach (int p in posicoes)
            pdf.Append($"{p:D10} 00000 n \n");
        pdf.Append($"trailer\n<< /Size {objetos.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.ASCII.GetBytes(pdf.ToString());
    }
}
