/*
 * EF Core migration for the EFContext model that adds a required numeric SaldoReserva column to
 * the Estoque table in Up and removes it in Down, so applying and then reverting it restores the
 * prior schema.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using GarteVex.DataContext.Context;
#nullable disable

namespace GarteVex.DataContext.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(EFContext))]
    [Migration("20240416132852_base_inicial_2")]
    public partial class base_inicial_2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is NOT NULL, so the 0 default is what lets rows already in Estoque take
            // the new column without violating the constraint.
            migrationBuilder.AddColumn<decimal>(
                name: "SaldoReserva",
                table: "Estoque",
                type: "numeric",
                nullable: false,
                defaultValue: 0m);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored SaldoReserva value; reapplying Up brings
            // it back with 0 in each row.
            migrationBuilder.DropColumn(
                name: "SaldoReserva",
                table: "Estoque");
        }
    }
}
