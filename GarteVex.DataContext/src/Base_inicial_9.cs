using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    public partial class Base_inicial_9 : Migration
    {
    }
}
