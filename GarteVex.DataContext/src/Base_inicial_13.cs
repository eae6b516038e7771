/*
 * An Entity Framework Core migration for EFContext that adds a nullable boolean Padrao column to
 * the LocalEstoque table on upgrade and removes it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using GarteVex.DataContext.Context;
using Microsoft.EntityFrameworkCore;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    [DbContext(typeof(EFContext))]
    [Migration("20240422180755_Base_inicial_13")]
    public partial class Base_inicial_13 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable with no default, so existing LocalEstoque rows hold NULL once
            // it is added.
            migrationBuilder.AddColumn<bool>(
                name: "Padrao",
                table: "LocalEstoque",
                type: "boolean",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up, and any values stored in Padrao are lost when this runs.
            migrationBuilder.DropColumn(
                name: "Padrao",
                table: "LocalEstoque");
        }
    }
}
