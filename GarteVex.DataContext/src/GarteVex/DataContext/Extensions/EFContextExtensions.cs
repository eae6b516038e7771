/*
 * Declares how a product refers to six lookup entities, Unidade, Marca, NCM, CEST, TipoItem and
 * CSTOrigem, each as a single reference that many products may share. The same builder is returned
 * so configuration calls can be chained.
 */
using Microsoft.EntityFrameworkCore;
using GarteVex.Domain.Models.Produtos;

namespace GarteVex.DataContext.Extensions
{
    public static class EFContextExtensions
    {
        /// <summary>
        /// Configura o mapeamento para suportar Eager Loading das relações
        /// </summary>
        public static ModelBuilder UseEagerLoading(this ModelBuilder modelBuilder)
        {
            // WithMany() with no argument gives the lookup side no collection navigation back to
            // Produto.
            modelBuilder.Entity<Produto>()
                .HasOne(p => p.Unidade)
                .WithMany();

            modelBuilder.Entity<Produto>()
                .HasOne(p => p.Marca)
                .WithMany();

            modelBuilder.Entity<Produto>()
                .HasOne(p => p.NCM)
                .WithMany();

            modelBuilder.Entity<Produto>()
                .HasOne(p => p.CEST)
                .WithMany();

            modelBuilder.Entity<Produto>()
                .HasOne(p => p.TipoItem)
                .WithMany();

            modelBuilder.Entity<Produto>()
                .HasOne(p => p.CSTOrigem)
                .WithMany();

            return modelBuilder;
        }
    }
}
