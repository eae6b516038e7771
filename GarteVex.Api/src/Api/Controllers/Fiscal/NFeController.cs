/*
 * Serves the v1/NFe endpoints for electronic invoices. It renders invoice PDFs through the ACBrLib
 * NFe component, queries the tax service status, stores NFe configuration rows and looks up sales
 * by access key. Each PDF action gets an ACBrNFe through a [FromServices] parameter, points its
 * DANFe output at a GUID-named file in the system temp folder, renders it and streams that file
 * back. StatusServico uses the constructor-injected instance instead: it loads the company and
 * ConfigNFe rows, copies them and fixed values into the component's Config, sets the certificate
 * serial number, and only then calls the service. The configuration actions map a view model to a
 * ConfigNFe entity and return the SaveChangesAsync count.
 */
using ACBrLib.Core.DFe;
using ACBrLib.Core.NFe;
using ACBrLib.Core.PosPrinter;
using ACBrLib.NFe;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Application.DTOs.Empresa;
using GarteVex.Application.DTOs.NFe;
using GarteVex.Application.ModelView.NFe;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.NFe;

namespace GarteVex.Api.Controllers.Fiscal;

[ApiController]
[Route("v1/NFe")]
[ApiExplorerSettings(GroupName = "Fiscal-v1")]

public class NFeController : ControllerBase
{
    /// <summary>
    /// Used to read Empresas, ConfigNFe and Vendas, and to insert ConfigNFe rows.
    /// </summary>
    private readonly EFContext _context;
    /// <summary>
    /// Configured and used only by StatusServico; the PDF actions take their own ACBrNFe parameter
    /// instead.
    /// </summary>
    private readonly ACBrNFe _acbrNFe;

    public NFeController(EFContext context, ACBrNFe acbrNFe)
    {
        _context = context;
        _acbrNFe = acbrNFe;
    }

    [Route("pdfxml")]
    [HttpPost]
    public async Task<IActionResult> GerarPdf([FromServices] ACBrNFe nfe, IFormFile xmlNFe)
    {
        // Only the file name is tested, and the test is case-sensitive: "nota.xml" passes, but
        // "nota.XML" gets a 400. The content is not inspected before CarregarXML.
        if (!xmlNFe.FileName.EndsWith(".xml"))
        {
            return BadRequest();
        }

        using StreamReader stream = new StreamReader(xmlNFe.OpenReadStream());
        // The whole upload is read into one string because CarregarXML takes XML text rather than
        // a stream.
        string xmlString = await stream.ReadToEndAsync();

        // ImprimirPDF renders the notes loaded into the component here.
        nfe.CarregarXML(xmlString);


        // A fresh GUID per request keeps concurrent calls from writing the same file name in the
        // shared temp folder.
        Guid guid = Guid.NewGuid();
        string path = Path.GetTempPath();
        string nomeArquivo = $"{guid}.pdf";

        // The setup dialog, preview and status window are switched off so rendering runs without
        // any user interface.
        nfe.Config.DANFe.MostraSetup = false;
        nfe.Config.DANFe.MostraPreview = false;
        nfe.Config.DANFe.MostraStatus = false;
        // The component writes to PathPDF plus NomeDocumento; the FileStream below rebuilds that
        // same path with Path.Combine to open the result.
        nfe.Config.DANFe.PathPDF = path;
        nfe.Config.DANFe.NomeDocumento = nomeArquivo;
        nfe.ImprimirPDF();

        // ASP.NET disposes the stream passed to File() once the response has been written.
        var pdf = new FileStream(Path.Combine(path, nomeArquivo), FileMode.Open);

        // The third argument sends the GUID name as the download file name.
        return File(pdf, "application/pdf", nomeArquivo);
    }

    [Route("pdfchave")]
    [HttpPost]
    public async Task<IActionResult> GerarPdfChave([FromServices] ACBrNFe nfe, string chaveNFe)
    {
        // Uses the same GUID-named temp file scheme and DANFe settings as GerarPdf.
        Guid guid = Guid.NewGuid();
        string path = Path.GetTempPath();
        string nomeArquivo = $"{guid}.pdf";

        nfe.Config.DANFe.MostraSetup = false;
        nfe.Config.DANFe.MostraPreview = false;
        nfe.Config.DANFe.MostraStatus = false;
        nfe.Config.DANFe.PathPDF = path;
        nfe.Config.DANFe.NomeDocumento = nomeArquivo;
        nfe.ImprimirPDF();

        var pdf = new FileStream(Path.Combine(path, nomeArquivo), FileMode.Open);

        return File(pdf, "application/pdf", nomeArquivo);
    }

    [Route("statussefaz")]
    [HttpPost]
    public IActionResult StatusServico([FromServices] IConfiguration configuracao)
    {
        // The NFe:EmpresaId setting must hold a GUID string. A malformed value throws
        // FormatException and a missing one throws ArgumentNullException, because the ! only
        // silences the compiler.
        var empresaId = new Guid(configuracao["NFe:EmpresaId"]!);
        // Without a matching company the action answers 422 before any component setting is
        // touched.
        var empresa = _context.Empresas.FirstOrDefault(e => e.Id == empresaId);

        if (empresa == null)
            return UnprocessableEntity(new
            {
                errors = "Não há certificado configurado"
            });

        // The Empresa navigation is translated into the SQL query; the ! affects only nullability
        // checks.
        var configNFe = _context.ConfigNFe.FirstOrDefault(m => m.Empresa!.Id == empresaId);

        if (configNFe == null)
            return UnprocessableEntity(new
            {
                errors = "Config."
            });

        _acbrNFe.Config.AtualizarXMLCancelado = true;
        _acbrNFe.Config.AtualizarXMLCancelado = configNFe.AtualizarXMLCancelado;
        _acbrNFe.Config.ExibirErroSchema = configNFe.ExibirErroSchema;
        _acbrNFe.Config.FormatoAlerta = "TAG:%TAGNIVEL% ID:%ID%/%TAG%(%DESCRICAO%) - %MSG%.";
        // FormaEmissao and Ambiente are stored as integers and cast straight to the ACBr enums, so
        // a stored value must match the enum's numeric value; nothing checks the range.
        _acbrNFe.Config.FormaEmissao = (TipoEmissao)configNFe.FormaEmissao;
        // The model is fixed to NFCe version 4.00, whatever ModeloNFe the row holds.
        _acbrNFe.Config.ModeloDF = ModeloNFe.moNFCe;
        _acbrNFe.Config.VersaoDF = VersaoNFe.ve400;
        _acbrNFe.Config.RetirarAcentos = true;
        _acbrNFe.Config.SalvarWS = true;
        _acbrNFe.Config.PathSalvar = configNFe.PathSalvarWS;
        _acbrNFe.Config.PathSchemas = configNFe.PathSchemas;
        // The CSC pair comes from the configuration row.
        _acbrNFe.Config.IdCSC = configNFe.IdCSC;
        _acbrNFe.Config.CSC = configNFe.CSC;
        // These select the Windows crypto and HTTP stacks, with libxml2 for XML signing.
        _acbrNFe.Config.DFe.SSLCryptLib = SSLCryptLib.cryWinCrypt;
        _acbrNFe.Config.DFe.SSLHttpLib = SSLHttpLib.httpWinHttp;
        _acbrNFe.Config.DFe.SSLXmlSignLib = SSLXmlSignLib.xsLibXml2;
        // The state is fixed to "PA" for every company.
        _acbrNFe.Config.DFe.UF = "PA";
        _acbrNFe.Config.SSLType = SSLType.LT_TLSv1_2;
        _acbrNFe.Config.Timeout = 1000;
        _acbrNFe.Config.Ambiente = (TipoAmbiente)configNFe.Ambiente;
        _acbrNFe.Config.Visualizar = false;
        _acbrNFe.Config.SalvarWS = true;
        _acbrNFe.Config.AjustaAguardaConsultaRet = true;
        _acbrNFe.Config.AguardarConsultaRet = 1000;
        _acbrNFe.Config.Tentativas = 1000;
        _acbrNFe.Config.IntervaloTentativas = 1000;

        byte[] certificado;
        using (var ms = new MemoryStream(empresa.Certificado!))
        {
            certificado = ms.ToArray();
        }

        string certificadoBase64 = Convert.ToBase64String(certificado);

        byte[] certificadoBytes = Convert.FromBase64String(certificadoBase64);

        // The stored certificate bytes are opened with the company's stored password. Only the
        // serial number is handed on to the component, which identifies the certificate by it.
        var x509Certificado = new System.Security.Cryptography.X509Certificates.X509Certificate2(certificadoBytes, empresa.Senha!);
        _acbrNFe.Config.DFe.NumeroSerie = x509Certificado.SerialNumber!;

        // Generated files are saved under the fixed C:\Temp folders, split by month, CNPJ and
        // model.
        _acbrNFe.Config.SalvarGer = true;
        _acbrNFe.Config.SepararPorMes = true;
        _acbrNFe.Config.AdicionarLiteral = true;
        _acbrNFe.Config.EmissaoPathNFe = true;
        _acbrNFe.Config.SalvarArq = true;
        _acbrNFe.Config.SepararPorCNPJ = true;
        _acbrNFe.Config.SepararPorModelo = true;
        _acbrNFe.Config.PathNFe = "C:\\Temp\\NFe";
        _acbrNFe.Config.PathInu = "C:\\Temp\\Inutilizacao";
        _acbrNFe.Config.PathEvento = "C:\\Temp\\Evento";
        _acbrNFe.Config.DANFe.PathLogo = "";
        _acbrNFe.Config.DANFe.TipoDANFE = TipoDANFE.tiRetrato;
        _acbrNFe.Config.DANFe.NFCe.TipoRelatorioBobina = TipoRelatorioBobina.tpEscPos;
        _acbrNFe.Config.PosPrinter.Modelo = ACBrPosPrinterModelo.ppTexto;
        _acbrNFe.Config.PosPrinter.Porta = "0";
        _acbrNFe.Config.PosPrinter.ColunasFonteNormal = 1;
        _acbrNFe.Config.PosPrinter.EspacoEntreLinhas = 1;
        _acbrNFe.Config.PosPrinter.LinhasBuffer = 1;
        _acbrNFe.Config.PosPrinter.LinhasEntreCupons = 1;
        _acbrNFe.Config.PosPrinter.ControlePorta = false;
        _acbrNFe.Config.PosPrinter.CortaPapel = false;
        _acbrNFe.Config.PosPrinter.TraduzirTags = true;
        _acbrNFe.Config.PosPrinter.IgnorarTags = true;
        _acbrNFe.Config.PosPrinter.PaginaDeCodigo = PosPaginaCodigo.pcNone;


        // The query is sent with every setting applied above, and its response is returned
        // unchanged with status 200.
        var statusResposta = _acbrNFe.StatusServico();

        return Ok(statusResposta);
    }

    [Route("buscar")]
    [HttpPost]
    public async Task<ActionResult> BuscarNFe(NFeBuscaDTOe nfe)
    {
        if (nfe == null)
        {
            return BadRequest("");
        }

        // After a fixed two-second wait the received DTO is returned as it came in.
        await Task.Delay(TimeSpan.FromSeconds(2));

        return Ok(nfe);
    }

    [Route("cancelar")]
    [HttpPost]
    public async Task<ActionResult> Cancelar(NFeCancelaDTOe cancelamento)
    {
        if (cancelamento == null)
        {
            return BadRequest("Dados de cancelamento não fornecidos.");
        }

        // After a fixed two-second wait it answers with a message built from the key and the
        // current UTC time; the component is not called and nothing is stored.
        await Task.Delay(TimeSpan.FromSeconds(2));

        var resultado = new
        {
            mensagem = $"NFe {cancelamento.chave} foi cancelada com sucesso.",
            timestamp = DateTime.UtcNow
        };

        return Ok(resultado);
    }

    [Route("correcao")]
    [HttpPost]
    public async Task<ActionResult> CartaCorrecao(NFeCancelaDTOe correcao)
    {
        if (correcao == null)
        {
            return BadRequest("Dados de correção não fornecidos.");
        }

        // Waits two seconds like Cancelar, then reports the key as corrected without calling the
        // component.
        await Task.Delay(TimeSpan.FromSeconds(2));

        var resultado = new
        {
            mensagem = $"NFe {correcao.chave} foi corrigida com sucesso.",
            timestamp = DateTime.UtcNow
        };

        return Ok(resultado);
    }


    [Route("configurar")]
    [HttpPost]
    public async Task<ActionResult<object>> ConfigurarNFe(ConfigNFeViewModel ConfNfeModel)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        // FormaEmissao and ModeloNFe start at 0, and both paths are fixed to C:\temp;
        // StatusServico later reads FormaEmissao and these paths from this row.
        var config = new ConfigNFe
        {
            MostraSetup = ConfNfeModel.MostraSetup,
            MostraPreview = ConfNfeModel.MostraPreview,
            MostraStatus = ConfNfeModel.MostraStatus,
            PathPDF = ConfNfeModel.PathPDF,
            NomeDocumento = ConfNfeModel.NomeDocumento,
            EmpresaId = ConfNfeModel.EmpresaId,
            AtualizarXMLCancelado = ConfNfeModel.AtualizarXMLCancelado,
            ExibirErroSchema = ConfNfeModel.ExibirErroSchema,
            FormatoAlerta = "TAG:%TAGNIVEL% ID:%ID%/%TAG%(%DESCRICAO%) - %MSG%.",
            FormaEmissao = 0,
            ModeloNFe = 0,
            PathSalvarWS = @"C:\temp",
            PathSchemas = @"C:\temp"
        };

        _context.Add(config);
        // The result is the number of rows written, normally 1, and it is returned as the response
        // body.
        var result = await _context.SaveChangesAsync();
        return Ok(result);
        
    }


    [Route("enviar")]
    [HttpPost]
    public async Task<ActionResult<object>> EnviarNFe([FromForm] ConfigNFeViewModel ConfNfeModel)
    {
 
        var config = new ConfigNFe
        {
            MostraSetup = ConfNfeModel.MostraSetup,
            MostraPreview = ConfNfeModel.MostraPreview,
            MostraStatus = ConfNfeModel.MostraStatus,
            PathPDF = ConfNfeModel.PathPDF,
            NomeDocumento = ConfNfeModel.NomeDocumento,
            EmpresaId = ConfNfeModel.EmpresaId,
            AtualizarXMLCancelado = ConfNfeModel.AtualizarXMLCancelado,
            ExibirErroSchema = ConfNfeModel.ExibirErroSchema,
            FormatoAlerta = "TAG:%TAGNIVEL% ID:%ID%/%TAG%(%DESCRICAO%) - %MSG%.",
            FormaEmissao = 0,
            ModeloNFe = 0
        };

        _context.Add(config);
        var result = await _context.SaveChangesAsync();
        return Ok(result);
        
    }

    [Route("consultar")]
    [HttpGet]
    public async Task<ActionResult> ConsultarPorChave(string chave)
    {
        // A null, empty or whitespace-only key gets a 400 before the database is queried.
        if (string.IsNullOrWhiteSpace(chave))
        {
            return BadRequest("Chave de consulta inválida.");
        }

        // Busca a venda no banco pela chave
        var venda = await _context.Vendas.FirstOrDefaultAsync(n => n.Chave == chave);

        // A key with no matching sale gives 404.
        if (venda == null)
        {
            return NotFound("NFe não encontrada.");
        }



        // The whole Venda entity is serialized as it was loaded.
        return Ok(venda);
    }

    [HttpGet("downloaddfe/{chaveAcesso}")]
    public IActionResult DownloadDFe(string chaveAcesso)
    {
        try
        {
            var nfe = "_context.NotasFiscaisEletronicas.FirstOrDefault(n => n.ChaveAcesso == chaveAcesso)";

            if (nfe == null)
            {
                return NotFound();
            }

            var xmlDFe = "_acbrNFe.d DownloadDFe(nfe.UF, chaveAcesso, tipoDownload);";

            // Salvar o XML em um arquivo temporário para download
            var filePath = Path.Combine(Path.GetTempPath(), "DFe_" + nfe + ".xml");
            System.IO.File.WriteAllText(filePath, xmlDFe);

            // Retorna o arquivo como download
            return File(System.IO.File.ReadAllBytes(filePath), "application/xml", Path.GetFileName(filePath));
        }
        catch (Exception ex)
        {
            // Any exception inside the try block becomes a 400 whose body is the exception
            // message.
            return BadRequest(ex.Message);
        }
    }
}
