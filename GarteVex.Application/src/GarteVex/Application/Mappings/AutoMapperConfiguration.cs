/*
 * Registers the AutoMapper conversions between the domain models and the application DTOs, all
 * inside one profile constructor. Most pairs are declared in both directions and rely on
 * AutoMapper matching members with the same name. A few maps flatten related entities into plain
 * names for output, such as product, table, stock location, payment form, company and bank names.
 * Others rewrite values: price table dates lose their time of day, and a sale's emission time
 * becomes text. Some types are mapped in one direction only, so only that direction can be mapped.
 */
using AutoMapper;
using GarteVex.Application.DTOs;
using GarteVex.Application.DTOs.Bairro;
using GarteVex.Application.DTOs.Empresa;
using GarteVex.Application.DTOs.Financeiro;
using GarteVex.Application.DTOs.PessoaDTO;
using GarteVex.Application.DTOs.Produto;
using GarteVex.Application.DTOs.Venda;
using GarteVex.Domain.Models.Arquivos;
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Financeiro;
using GarteVex.Domain.Models.Fiscal;
using GarteVex.Domain.Models.Geral;
using GarteVex.Domain.Models.Produtos;
using GarteVex.Domain.Models.Transacao;

namespace GarteVex.Application.Mappings
{
    /// <summary>
    /// Deriving from Profile makes AutoMapper read these maps when the profile is added to its
    /// configuration. Each direction needs its own CreateMap call.
    /// </summary>
    public class AutoMapperConfiguration : Profile
    {
        /// <summary>
        /// Every map is registered here, once, when the profile is built. Nothing in it depends on
        /// the order of the calls.
        /// </summary>
        public AutoMapperConfiguration()
        {
            // empresa
            CreateMap<Empresa, EmpresaDTO>();
            CreateMap<EmpresaDTO, Empresa>();

            // banco
            CreateMap<Banco, BancoDto>()
            .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Id))
            .ForMember(dest => dest.Nome, opt => opt.MapFrom(src => src.Nome))
            .ForMember(dest => dest.CodBan, opt => opt.MapFrom(src => src.CodBan))
            .ForMember(dest => dest.Site, opt => opt.MapFrom(src => src.Site))
            .ForMember(dest => dest.Ativo, opt => opt.MapFrom(src => src.Ativo))
            .ForMember(dest => dest.Sincronizado, opt => opt.MapFrom(src => src.Sincronizado));
            // The ForMember lines above spell out the same name-to-name copying that convention
            // already does. The reverse map uses convention alone.
            CreateMap<BancoDto, Banco>();

            // uf
            CreateMap<UFDto, UF>();
            CreateMap<UF, UFDto>();

            // bandeira
            CreateMap<BandeiraDto, Bandeira>();
            CreateMap<Bandeira, BandeiraDto>();

            // forma
            CreateMap<FormaDto, Forma>();
            CreateMap<Forma, FormaDto>();

            // ncm
            CreateMap<NCMDto, NCM>();
            CreateMap<NCM, NCMDto>();

            // marca
            CreateMap<MarcaDto, Marca>();
            CreateMap<Marca, MarcaDto>();
            
            // produto
            CreateMap<ProdutoDTOe, Produto>();
            CreateMap<Produto, ProdutoDTOe>();
            
            // cor
            CreateMap<Cor, CorDTOs>();
            // Cor goes out as CorDTOs but comes in from CorDTOe. Mapping Cor to CorDTOe, or
            // CorDTOs back to Cor, has no configuration here.
            CreateMap<CorDTOe, Cor>();
            
            // cliente
            CreateMap<ClienteSimplesDTO, Pessoa>();
            // One Pessoa entity backs several client DTO shapes. Each shape copies only the
            // members whose names it shares with Pessoa.
            CreateMap<ClienteDTO, Pessoa>();
            CreateMap<Pessoa, ClienteSimplesDTO>();
            CreateMap<Pessoa, ClienteDTO>();
            CreateMap<Pessoa, ClienteDTOe>();
            CreateMap<ClienteDTOe, Pessoa>();
            CreateMap<ContatoDTO, Contato>();
            CreateMap<EnderecoClienteDTOe, Endereco>();
            // Client and supplier address DTOs both fill the same Endereco entity.
            CreateMap<EnderecoFornecedorDTOe, Endereco>();
            
            // cliprop
            CreateMap<Pessoa, CliPropDTO>();
            CreateMap<CliPropDTO, Pessoa>();
            
            // arquivos
            CreateMap<PessoaArquivo, ArquivoDTO>();
            CreateMap<ArquivoDTO, PessoaArquivo>();
            CreateMap<ProdutoArquivo, ProdutoArquivoDTO>();
            CreateMap<ProdutoArquivoDTO, ProdutoArquivo>();
            
            //tabpreco
            CreateMap<TabPreco, TabPrecoDTOs>();
            // Each date is formatted as day-month-year and parsed back with the same pattern,
            // which drops the time of day. SpecifyKind then labels the result Utc without shifting
            // it. For example, a value at 14:30 local time becomes midnight of that calendar day,
            // marked Utc.
            CreateMap<TabPrecoDTOe, TabPreco>()
             .ForMember(dest => dest.DataExpira, opt => opt.MapFrom(src => DateTime.SpecifyKind(DateTime.ParseExact(src.DataExpira.ToString("dd-MM-yyyy"),"dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture), DateTimeKind.Utc)))
             .ForMember(dest => dest.DataIniPromo, opt => opt.MapFrom(src => DateTime.SpecifyKind(DateTime.ParseExact(src.DataIniPromo.ToString("dd-MM-yyyy"),"dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture), DateTimeKind.Utc)))
             .ForMember(dest => dest.DataFimPromo, opt => opt.MapFrom(src => DateTime.SpecifyKind(DateTime.ParseExact(src.DataFimPromo.ToString("dd-MM-yyyy"),"dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture), DateTimeKind.Utc)));
              
             // PrecoTab  
            CreateMap<PrecoTab, PrecoTabDTOs>()
             .ForMember(dest => dest.Produto, opt => opt.MapFrom(src => src.Produto.Nome))
             .ForMember(dest => dest.Tabela, opt => opt.MapFrom(src => src.TabPreco.Nome));
            // Going out, the product and price table objects are replaced by their Nome strings.
            // The incoming map copies by convention only.
            CreateMap<PrecoTabDTOe, PrecoTab>();

            // RegraTrib
            CreateMap<RegraTrib, RegraTribDTOe>();
            CreateMap<RegraTribDTOe, RegraTrib>();

            // venda
            CreateMap<VendaDTOe, Venda>();
            // Emissao is read through LocalDateTime, so the text shows the server's
            // time zone, not the stored offset. The same sale can display different hours on hosts
            // in different zones. The ':' in the pattern is the culture's time separator, so the
            // output can also vary with the current culture. Entrega is copied as stored.
            CreateMap<Venda, VendaDTO>()
            .ForMember(dest => dest.Emissao, opt => opt.MapFrom(src => src.Emissao.LocalDateTime.ToString("dd-MM-yyyy HH:mm:ss")))
            .ForMember(dest => dest.Entrega, opt => opt.MapFrom(src => src.Entrega));

            // venda item
            CreateMap<VendaItemDTOe, VendaItem>();
            CreateMap<VendaItem, VendaItemDTOs>();

            // caixa
            CreateMap<CaixaDTOe, Caixa>();
            CreateMap<Caixa, CaixaDTOs>();

            // local de estoque
            CreateMap<LocalEstoque, LocalEstoqueDTOe>();
            // Both local-de-estoque DTO shapes map in both directions.
            CreateMap<LocalEstoque, LocalEstoqueDTOs>();
            CreateMap<LocalEstoqueDTOe, LocalEstoque>();
            CreateMap<LocalEstoqueDTOs, LocalEstoque>();

            //estoque
            CreateMap<Estoque, EstoqueDTOs>()
            .ForMember(dest => dest.Local, opt => opt.MapFrom(src => src.LocalEstoque.Nome))
            .ForMember(dest => dest.Produto, opt => opt.MapFrom(src => src.Produto.Nome));
            // Output shows the stock location and product by Nome. Input is by convention.
            CreateMap<EstoqueDTOe, Estoque>();

            // bairro
            CreateMap<BairroDTOe, Bairro>();
            CreateMap<Bairro, BairroDTOe>();
            CreateMap<Bairro, BairroDTOs>();

            //condicao
            CreateMap<Condicao, CondicoesDTOs>()
            .ForMember(dest => dest.Forma, opt => opt.MapFrom(src => src.Forma.Nome));
            // Output replaces the payment form with its Nome.
            CreateMap<CondicoesDTOe, Condicao>();

            // contas
            CreateMap<Conta, ContasDTOs>()
            .ForMember(dest => dest.Empresa, opt => opt.MapFrom(src => src.Empresa.Pessoa.Nome))
            .ForMember(dest => dest.CNPJEmpresa, opt => opt.MapFrom(src => src.Empresa.Pessoa.CPFCNPJ))
            .ForMember(dest => dest.Banco, opt => opt.MapFrom(src => src.Banco != null ? src.Banco.Nome : null));
            // The company name and CPFCNPJ come from the company's Pessoa. A Conta with no Banco
            // gets a null Banco name instead of reading Nome.
            CreateMap<ContasDTOe, Conta>();

            // histórico
            CreateMap<Historico, HistoricoDTOs>();
            CreateMap<HistoricoDTOe, Historico>();

            // caixamov
            CreateMap<CaixaMov, CaixaMovDTOs>();
            CreateMap<CaixaMovDTOe, CaixaMov>();
            // Both CaixaMov DTO shapes can fill the entity, but only CaixaMovDTOs is produced from
            // it.
            CreateMap<CaixaMovDTOs, CaixaMov>();

            // movimento
            CreateMap<MovimentoDTOe, Movimento>();
            
            // Movimento maps by convention in both directions, through separate input and output
            // DTOs.
            CreateMap<Movimento, MovimentoDTOs>();

            // movimento estoque
            CreateMap<MovEstoqueDTOe, MovEstoque>();
            // MovEstoque is only mapped into the entity. No map produces either DTO from it.
            CreateMap<MovEstoqueDTOs, MovEstoque>();
        }
    }
}
