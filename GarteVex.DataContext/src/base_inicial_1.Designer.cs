using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using GarteVex.DataContext.Context;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    public partial class base_inicial_1 : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_Produtos_RegraTrib_RegraTribId",
                table: "Produtos");

            migrationBuilder.DropTable(
                name: "Estoque");

            migrationBuilder.DropTable(
                name: "MovEstoque");

            migrationBuilder.DropTable(
                name: "LocalEstoque");

            migrationBuilder.DropIndex(
                name: "IX_Produtos_RegraTribId",
                table: "Produtos");

            migrationBuilder.DropColumn(
                name: "RegraTribId",
                table: "Produtos");
        }
    }
}
