using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using GarteVex.DataContext.Extensions;
using GarteVex.DataContext.Mapping;
using GarteVex.Domain.Models;
using GarteVex.Domain.Models.Arquivos;
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Financeiro;
using GarteVex.Domain.Models.Fiscal;
using GarteVex.Domain.Models.Geral;
using GarteVex.Domain.Models.NFe;
using GarteVex.Domain.Models.Produtos;
using GarteVex.Domain.Models.Transacao;

namespace GarteVex.DataContext.Context
{
    /// <summary>
    /// The program's database: the Identity tables of User and one set for each table of the model.
    /// </summary>
    public class EFContext : IdentityDbContext<User>
    {
        /// <summary>
        /// The provider and connection come from the options passed in. The context sets neither
        /// itself.
        /// </summary>
        public EFContext(DbContextOptions<EFContext> options) : base(options)
        {
        }

        /// <summary>
        /// By EF convention each table is named after its DbSet property. That is why the
        /// migrations use "Condicoes", "LocalEstoque" and "Historicos". Renaming a property renames
        /// its table.
        /// </summary>
        public DbSet<Empresa> Empresas { get; set; }
        public DbSet<Pessoa> Pessoas { get; set; }
        public DbSet<Endereco> Enderecos { get; set; }
        public DbSet<Contato> Contatos { get; set; }
        public DbSet<Usuario> Usuarios { get; set; }
        public DbSet<UsuarioEmpresa> UsuariosEmpresas { get; set; }
        public DbSet<PessoaArquivo> PessoaArquivos { get; set; }
        public DbSet<ProdutoArquivo> ProdutoArquivos { get; set; }

        public DbSet<Caixa> Caixa { get; set; }
        public DbSet<Conta> Contas { get; set; }
        public DbSet<ContaNivel> ContaNivel { get; set; }
        public DbSet<ContaPagar> ContasPagar { get; set; }
        /// <summary>
        /// Historicos is the principal for the five Condicoes link keys, so deleting a referenced
        /// row is refused.
        /// </summary>
        public DbSet<Historico> Historicos { get; set; }

        public DbSet<CEST> CEST { get; set; }
        public DbSet<CFOP> CFOP { get; set; }
        public DbSet<CSTCOFINS> CSTCOFINS { get; set; }
        public DbSet<CSTCSOSN> CSTCSOSN { get; set; }
        public DbSet<CSTICMS> CSTICMS { get; set; }
        public DbSet<CSTIPI> CSTIPI { get; set; }
        public DbSet<CSTPIS> CSTPIS { get; set; }
        public DbSet<Certificado> Certificado { get; set; }
        public DbSet<NCM> NCM { get; set; }
        public DbSet<RegraTrib> RegraTrib { get; set; }
        public DbSet<Movimento> Movimentos { get; set; }

        public DbSet<Bairro> Bairros { get; set; }
        public DbSet<Banco> Bancos { get; set; }
        public DbSet<Bandeira> Bandeiras { get; set; }
        public DbSet<Cidade> Cidades { get; set; }
        public DbSet<Condicao> Condicoes { get; set; }
        public DbSet<Cor> Cores { get; set; }
        public DbSet<Departamento> Departamentos { get; set; }
        public DbSet<Forma> Formas { get; set; }
        public DbSet<Grupo> Grupos { get; set; }
        public DbSet<Marca> Marcas { get; set; }
        public DbSet<Subgrupo> Subgrupos { get; set; }
        public DbSet<Tamanho> Tamanhos { get; set; }
        public DbSet<UF> UFs { get; set; }
        public DbSet<Unidade> Unidades { get; set; }

        public DbSet<ConfigNFe> ConfigNFe { get; set; }

        public DbSet<CSTOrigem> CSTOrigem { get; set; }
        public DbSet<Estoque> Estoque { get; set; }
        public DbSet<LocalEstoque> LocalEstoque { get; set; }
        public DbSet<MovEstoque> MovEstoque { get; set; }
        public DbSet<PrecoTab> PrecoTab { get; set; }
        public DbSet<Produto> Produtos { get; set; }
        public DbSet<TabPreco> TabPreco { get; set; }
        public DbSet<TipoItem> TiposItem { get; set; }

        public DbSet<CaixaMov> CaixaMov { get; set; }
        public DbSet<Venda> Vendas { get; set; }
        public DbSet<VendaItem> ItensVenda { get; set; }

        /// <summary>
        /// Order matters here. The delete rule at the end runs last, so it overrides any delete
        /// behaviour set by the maps applied earlier.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The base call comes first so the Identity tables of User are configured before this
            // method adds to the model.
            base.OnModelCreating(modelBuilder);

            // This declares the uuid-ossp extension so migrations create it in PostgreSQL before
            // any use of its uuid functions.
            modelBuilder.HasPostgresExtension("uuid-ossp");
            modelBuilder.ApplyConfiguration(new UnidadeMap());
            modelBuilder.UseEagerLoading();

            // The key is the pair of both ids, so one Pessoa and Endereco pair can be stored only
            // once, and neither id alone is unique.
            modelBuilder.Entity<Pessoa_Endereco>().HasKey(pe => new { pe.PessoaId, pe.EnderecoId });

            // Vencimento is a timestamp without time zone, as the snapshot types it: the UTC date that
            // the JSON converter reads is stored as it stands.
            modelBuilder.Entity<CaixaMov>().Property(m => m.Vencimento)
                .HasConversion(v => DateTime.SpecifyKind(v, DateTimeKind.Unspecified), v => v);

            // Only the Identity links cascade: a row of the domain that others still point at is not deleted.
            foreach (var chave in modelBuilder.Model.GetEntityTypes()
                         .Where(e => e.ClrType.Namespace!.StartsWith("GarteVex.Domain"))
                         .SelectMany(e => e.GetForeignKeys()))
                chave.DeleteBehavior = DeleteBehavior.ClientSetNull;
        }
    }
}
