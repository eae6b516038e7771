using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    /// <inheritdoc />
    public partial class Base_inicial_15 : Migration
    {
    }
}
