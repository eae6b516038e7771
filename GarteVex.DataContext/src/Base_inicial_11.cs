/*
 * Schema migration that adds a Movimentos table and links Vendas rows to it. Up adds a nullable
 * MovimentoId column to Vendas and creates Movimentos with its own foreign keys to CFOP and
 * Empresas. It then indexes all four foreign key columns, and only then adds the foreign key from
 * Vendas to Movimentos, because the principal table has to exist first. Down undoes these steps,
 * removing each reference before the thing it points at. The DbContext attribute ties the
 * migration to EFContext, and the Migration attribute id orders it among the other migrations.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using GarteVex.DataContext.Context;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(EFContext))]
    [Migration("20240419184759_Base_inicial_11")]
    public partial class Base_inicial_11 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable so existing Vendas rows can take it without a value; they
            // start with null.
            migrationBuilder.AddColumn<Guid>(
                name: "MovimentoId",
                table: "Vendas",
                type: "uuid",
                nullable: true);

            // Only Id, TipoMovimento, EmpresaId, NomeMovimento, FormaPagamento and TipoEntrega are
            // required; the two CFOP references, the client message and the three flags may be
            // null.
            migrationBuilder.CreateTable(
                name: "Movimentos",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    TipoMovimento = table.Column<int>(type: "integer", nullable: false),
                    EmpresaId = table.Column<Guid>(type: "uuid", nullable: false),
                    NomeMovimento = table.Column<string>(type: "text", nullable: false),
                    FormaPagamento = table.Column<short>(type: "smallint", nullable: false),
                    TipoEntrega = table.Column<short>(type: "smallint", nullable: false),
                    CFOPDentroId = table.Column<Guid>(type: "uuid", nullable: true),
                    CFOPForaId = table.Column<Guid>(type: "uuid", nullable: true),
                    MensagemCliente = table.Column<string>(type: "text", nullable: true),
                    GerarConta = table.Column<bool>(type: "boolean", nullable: true),
                    DescontarEstoque = table.Column<bool>(type: "boolean", nullable: true),
                    GerarNota = table.Column<bool>(type: "boolean", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Movimentos", x => x.Id);
                    // Both CFOP keys point at the same principal table, so each needs its own
                    // constraint name and column; both are optional because their columns allow
                    // null.
                    table.ForeignKey(
                        name: "FK_Movimentos_CFOP_CFOPDentroId",
                        column: x => x.CFOPDentroId,
                        principalTable: "CFOP",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Movimentos_CFOP_CFOPForaId",
                        column: x => x.CFOPForaId,
                        principalTable: "CFOP",
                        principalColumn: "Id");
                    // EmpresaId is not nullable, so each movement row must reference an existing
                    // Empresas row.
                    table.ForeignKey(
                        name: "FK_Movimentos_Empresas_EmpresaId",
                        column: x => x.EmpresaId,
                        principalTable: "Empresas",
                        principalColumn: "Id");
                });

            // The index on the new Vendas column is created before the foreign key that uses it.
            migrationBuilder.CreateIndex(
                name: "IX_Vendas_MovimentoId",
                table: "Vendas",
                column: "MovimentoId");

            migrationBuilder.CreateIndex(
                name: "IX_Movimentos_CFOPDentroId",
                table: "Movimentos",
                column: "CFOPDentroId");

            migrationBuilder.CreateIndex(
                name: "IX_Movimentos_CFOPForaId",
                table: "Movimentos",
                column: "CFOPForaId");

            migrationBuilder.CreateIndex(
                name: "IX_Movimentos_EmpresaId",
                table: "Movimentos",
                column: "EmpresaId");

            // This comes last because Movimentos must already exist as the principal table.
            migrationBuilder.AddForeignKey(
                name: "FK_Vendas_Movimentos_MovimentoId",
                table: "Vendas",
                column: "MovimentoId",
                principalTable: "Movimentos",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This is dropped first, since dropping Movimentos while Vendas still references it
            // would fail.
            migrationBuilder.DropForeignKey(
                name: "FK_Vendas_Movimentos_MovimentoId",
                table: "Vendas");

            migrationBuilder.DropTable(
                name: "Movimentos");

            // The index belongs to Vendas, so it survives the table drop and must be removed
            // before its column.
            migrationBuilder.DropIndex(
                name: "IX_Vendas_MovimentoId",
                table: "Vendas");

            migrationBuilder.DropColumn(
                name: "MovimentoId",
                table: "Vendas");
        }
    }
}
