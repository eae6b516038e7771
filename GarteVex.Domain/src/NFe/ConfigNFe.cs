using System;
using GarteVex.Domain.Models.Cadastros;

namespace GarteVex.Domain.Models.NFe
{
    /// <summary>
    /// Electronic invoice settings of one company.
    /// </summary>
    public class ConfigNFe
    {
        public Guid Id { get; set; }
        public Guid EmpresaId { get; set; }
        public virtual Empresa? Empresa { get; set; }
        public bool AtualizarXMLCancelado { get; set; }
        public bool ExibirErroSchema { get; set; }
        public string? FormatoAlerta { get; set; }
        /// <summary>
        /// FormaEmissao, VersaoNFe and Ambiente are non-nullable, so unset reads as zero; the
        /// nullable ints below keep unset apart from zero.
        /// </summary>
        public int FormaEmissao { get; set; }
        public int? ModeloNFe { get; set; }
        public int VersaoNFe { get; set; }
        public int Ambiente { get; set; }
        public string? UF { get; set; }
        public bool? RetirarAcentos { get; set; }
        public bool? SalvarWS { get; set; }
        public string? PathSalvarWS { get; set; }
        public string? PathSchemas { get; set; }
        public string? IdCSC { get; set; }
        /// <summary>
        /// IdCSC and CSC are held as plain strings in this entity.
        /// </summary>
        public string? CSC { get; set; }
        public int? SSLCryptLib { get; set; }
        public int? SSLHttpLib { get; set; }
        public int? SSLXmlSignLib { get; set; }
        public int? SSLType { get; set; }
        /// <summary>
        /// Timeout and the retry settings carry no unit or range here.
        /// </summary>
        public int? Timeout { get; set; }
        public int? Tentativas { get; set; }
        public int? IntervaloTentativas { get; set; }
        public int? AguardarConsultaRet { get; set; }
        public bool? AjustaAguardaConsultaRet { get; set; }
        public bool? Visualizar { get; set; }
        public bool MostraSetup { get; set; }
        public bool MostraPreview { get; set; }
        public bool MostraStatus { get; set; }
        public string? PathPDF { get; set; }
        public string? NomeDocumento { get; set; }
    }
}
