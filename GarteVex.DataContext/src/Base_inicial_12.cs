/*
 * Replaces the optional link from Vendas rows to Movimentos with a required smallint TipoMovimento
 * column, and Down reverses that change. Up removes the foreign key, then the index, then the
 * column, because each of those depends on the column.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using GarteVex.DataContext.Context;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace GarteVex.DataContext.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(EFContext))]
    [Migration("20240422143123_Base_inicial_12")]
    public partial class Base_inicial_12 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Must come before dropping the column, which the constraint references.
            migrationBuilder.DropForeignKey(
                name: "FK_Vendas_Movimentos_MovimentoId",
                table: "Vendas");

            migrationBuilder.DropIndex(
                name: "IX_Vendas_MovimentoId",
                table: "Vendas");

            migrationBuilder.DropColumn(
                name: "MovimentoId",
                table: "Vendas");

            // Non-nullable, so every existing Vendas row gets 0.
            migrationBuilder.AddColumn<short>(
                name: "TipoMovimento",
                table: "Vendas",
                type: "smallint",
                nullable: false,
                defaultValue: (short)0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting discards any TipoMovimento values stored since Up.
            migrationBuilder.DropColumn(
                name: "TipoMovimento",
                table: "Vendas");

            // Nullable so existing rows can gain the column without values. Links dropped by Up
            // are not restored.
            migrationBuilder.AddColumn<Guid>(
                name: "MovimentoId",
                table: "Vendas",
                type: "uuid",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_Vendas_MovimentoId",
                table: "Vendas",
                column: "MovimentoId");

            // Added last, once the column and its index exist again.
            migrationBuilder.AddForeignKey(
                name: "FK_Vendas_Movimentos_MovimentoId",
                table: "Vendas",
                column: "MovimentoId",
                principalTable: "Movimentos",
                principalColumn: "Id");
        }
    }
}
