// Stand-in for the native ACBrLib NFe library (not the real thing): only the NFe/DANFE enum
// members the callers name; they select nothing, as no real NFe or DANFE is produced.
namespace ACBrLib.Core.NFe;

public enum ModeloNFe { moNFCe }

public enum VersaoNFe { ve400 }

public enum TipoDANFE { tiRetrato }

public enum TipoRelatorioBobina { tpEscPos }
