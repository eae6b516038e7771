/*
 * Entity Framework Core migration that adds a required boolean column "Fechado" to the "Caixa"
 * table in Up and removes it in Down.
 */
#pragma warning disable CS1591

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using GarteVex.DataContext.Context;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(EFContext))]
    [Migration("20240429194843_Base_inicial_17")]
    public partial class Base_inicial_17 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of false fills the column for rows already in the table, which a
            // non-nullable column needs.
            migrationBuilder.AddColumn<bool>(
                name: "Fechado",
                table: "Caixa",
                type: "boolean",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping loses every stored value, so rolling back and reapplying leaves all rows at
            // false.
            migrationBuilder.DropColumn(
                name: "Fechado",
                table: "Caixa");
        }
    }
}
