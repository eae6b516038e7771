/*
 * Schema migration for Entity Framework Core that extends the Condicoes table with a Boleto flag
 * and five optional links to rows of Historicos. Up adds the six columns, then an index per link
 * column, then a foreign key per link column to Historicos.Id, so each constraint is created only
 * after the column it covers exists. Down undoes the same steps in reverse order: foreign keys,
 * then indexes, then columns. The id in the Migration attribute begins with a timestamp, and EF
 * Core sorts migrations by that id to place this step among the other migrations of EFContext.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using GarteVex.DataContext.Context;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(EFContext))]
    [Migration("20240423030454_Base_inicial_14")]
    public partial class Base_inicial_14 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Adding a NOT NULL column to a table that may already hold rows needs a value for
            // those rows. The default of false is written into every existing Condicoes row, so
            // they all start with Boleto off.
            migrationBuilder.AddColumn<bool>(
                name: "Boleto",
                table: "Condicoes",
                type: "boolean",
                nullable: false,
                defaultValue: false);

            // The five link columns are nullable, so payment terms rows that already exist keep no
            // link until one is set.
            migrationBuilder.AddColumn<Guid>(
                name: "HisDescId",
                table: "Condicoes",
                type: "uuid",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "HisJurId",
                table: "Condicoes",
                type: "uuid",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "HisPagId",
                table: "Condicoes",
                type: "uuid",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "HisRecId",
                table: "Condicoes",
                type: "uuid",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "HisVdaId",
                table: "Condicoes",
                type: "uuid",
                nullable: true);

            // Each link column gets its own index, named IX_ plus table and column. Lookups of
            // Condicoes by a Historicos id, and the reference checks run when a Historicos row is
            // deleted, can use this index instead of scanning the table.
            migrationBuilder.CreateIndex(
                name: "IX_Condicoes_HisDescId",
                table: "Condicoes",
                column: "HisDescId");

            migrationBuilder.CreateIndex(
                name: "IX_Condicoes_HisJurId",
                table: "Condicoes",
                column: "HisJurId");

            migrationBuilder.CreateIndex(
                name: "IX_Condicoes_HisPagId",
                table: "Condicoes",
                column: "HisPagId");

            migrationBuilder.CreateIndex(
                name: "IX_Condicoes_HisRecId",
                table: "Condicoes",
                column: "HisRecId");

            migrationBuilder.CreateIndex(
                name: "IX_Condicoes_HisVdaId",
                table: "Condicoes",
                column: "HisVdaId");

            // NoAction means the database refuses to delete or rekey a Historicos row that this
            // column still names, rather than cascading or clearing the link. A row whose column
            // is null is not checked at all. The other four foreign keys follow the same rule.
            migrationBuilder.AddForeignKey(
                name: "FK_Condicoes_Historicos_HisDescId",
                table: "Condicoes",
                column: "HisDescId",
                principalTable: "Historicos",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_Condicoes_Historicos_HisJurId",
                table: "Condicoes",
                column: "HisJurId",
                principalTable: "Historicos",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_Condicoes_Historicos_HisPagId",
                table: "Condicoes",
                column: "HisPagId",
                principalTable: "Historicos",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_Condicoes_Historicos_HisRecId",
                table: "Condicoes",
                column: "HisRecId",
                principalTable: "Historicos",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_Condicoes_Historicos_HisVdaId",
                table: "Condicoes",
                column: "HisVdaId",
                principalTable: "Historicos",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Foreign keys go first, since they depend on the columns dropped later. Their names
            // must match those given in Up exactly, or the drop fails.
            migrationBuilder.DropForeignKey(
                name: "FK_Condicoes_Historicos_HisDescId",
                table: "Condicoes");

            migrationBuilder.DropForeignKey(
                name: "FK_Condicoes_Historicos_HisJurId",
                table: "Condicoes");

            migrationBuilder.DropForeignKey(
                name: "FK_Condicoes_Historicos_HisPagId",
                table: "Condicoes");

            migrationBuilder.DropForeignKey(
                name: "FK_Condicoes_Historicos_HisRecId",
                table: "Condicoes");

            migrationBuilder.DropForeignKey(
                name: "FK_Condicoes_Historicos_HisVdaId",
                table: "Condicoes");

            // Indexes are dropped by the same names Up gave them, after their foreign keys are
            // gone.
            migrationBuilder.DropIndex(
                name: "IX_Condicoes_HisDescId",
                table: "Condicoes");

            migrationBuilder.DropIndex(
                name: "IX_Condicoes_HisJurId",
                table: "Condicoes");

            migrationBuilder.DropIndex(
                name: "IX_Condicoes_HisPagId",
                table: "Condicoes");

            migrationBuilder.DropIndex(
                name: "IX_Condicoes_HisRecId",
                table: "Condicoes");

            migrationBuilder.DropIndex(
                name: "IX_Condicoes_HisVdaId",
                table: "Condicoes");

            // Dropping columns discards their data. Rolling back loses every Boleto value and
            // every link set since Up ran, and running Up again restores false and null, not the
            // old values.
            migrationBuilder.DropColumn(
                name: "Boleto",
                table: "Condicoes");

            migrationBuilder.DropColumn(
                name: "HisDescId",
                table: "Condicoes");

            migrationBuilder.DropColumn(
                name: "HisJurId",
                table: "Condicoes");

            migrationBuilder.DropColumn(
                name: "HisPagId",
                table: "Condicoes");

            migrationBuilder.DropColumn(
                name: "HisRecId",
                table: "Condicoes");

            migrationBuilder.DropColumn(
                name: "HisVdaId",
                table: "Condicoes");
        }
    }
}
