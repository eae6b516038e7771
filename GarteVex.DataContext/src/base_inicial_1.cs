using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    public partial class base_inicial_1 : Migration
    {
    }
}
