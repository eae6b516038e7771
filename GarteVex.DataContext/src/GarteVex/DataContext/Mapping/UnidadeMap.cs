/*
 * Sets column types, database comments, defaults and required flags for the Unidade entity through
 * EF Core's IEntityTypeConfiguration, which passes Configure the builder for that entity.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarteVex.Domain.Models.Geral;

namespace GarteVex.DataContext.Mapping
{
    public class UnidadeMap : IEntityTypeConfiguration<Unidade>
    {
        public void Configure(EntityTypeBuilder<Unidade> builder)
        {
            // Nome is required and capped at 10 characters, while Descricao below may be null and
            // is capped at 30.
            builder.Property(c => c.Nome)
                .HasColumnType("varchar(10)")
                .HasComment("Sigla da Unidade de Medida")
                .IsRequired();
                
            builder.Property(c => c.Descricao)
                .HasColumnType("varchar(30)")
                .HasComment("Descrição da Unidade de Medida")
                .IsRequired(false);
                
            // decimal(5,3) keeps 5 digits with 3 after the point, so values run up to 99.999; 1.5
            // is stored as 1.500.
            builder.Property(c => c.Decimais)
                .HasColumnType("decimal(5,3)")
                .HasPrecision(5, 3)
                .HasDefaultValue(0m)
                .HasComment("Decimais de fracionamento da Unidade de Medida Principal");

            builder.Property(c => c.ControlaVolume)
                .HasColumnType("boolean")
                .HasDefaultValue(false)
                .HasComment("Indica se a unidade controla volume")
                .IsRequired();

            // A new row defaults to active, not deleted and not synchronized when no value is sent
            // for these flags.
            builder.Property(c => c.Ativo)
                .HasColumnType("boolean")
                .HasDefaultValue(true)
                .HasComment("Indica registro ativo")
                .IsRequired();

            builder.Property(c => c.Excluido)
                .HasColumnType("boolean")
                .HasDefaultValue(false)
                .HasComment("Indica registro excluido")
                .IsRequired();

            builder.Property(c => c.Sincronizado)
                .HasColumnType("boolean")
                .HasDefaultValue(false)
                .HasComment("Indica registro sincronizado")
                .IsRequired();
        }
    }
}
