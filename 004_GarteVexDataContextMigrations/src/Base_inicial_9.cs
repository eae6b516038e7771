using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    public partial class Base_inicial_9 : Migration
    {
        /// <summary>
        /// Parameterless constructor lets EF Core tooling instantiate this migration by reflection.
        /// </summary>
        public Base_inicial_9()
        {
        }
    }
}
