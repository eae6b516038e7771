/*
 * EF Core migration step that turns Pessoa_Endereco into a keyed link table between people and
 * addresses, keyed on the pair of ids.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace GarteVex.DataContext.Migrations
{
    /// <inheritdoc />
    public partial class base_inicial : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Composite key, so each person and address pair can appear once: the rows (1, 5) and
            // (1, 6) are allowed, but a second (1, 5) is rejected.
            migrationBuilder.AddPrimaryKey(
                name: "PK_Pessoa_Endereco",
                table: "Pessoa_Endereco",
                columns: new[] { "PessoaId", "EnderecoId" });

            // Each EnderecoId must match an existing Enderecos.Id.
            migrationBuilder.AddForeignKey(
                name: "FK_Pessoa_Endereco_Enderecos_EnderecoId",
                table: "Pessoa_Endereco",
                column: "EnderecoId",
                principalTable: "Enderecos",
                principalColumn: "Id");

            // Each PessoaId must match an existing Pessoas.Id.
            migrationBuilder.AddForeignKey(
                name: "FK_Pessoa_Endereco_Pessoas_PessoaId",
                table: "Pessoa_Endereco",
                column: "PessoaId",
                principalTable: "Pessoas",
                principalColumn: "Id");
        }
    }
}
