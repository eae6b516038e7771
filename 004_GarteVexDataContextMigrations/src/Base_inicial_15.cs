using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    /// <inheritdoc />
    public partial class Base_inicial_15 : Migration
    {
        /// <summary>
        /// EF Core creates migrations through a public parameterless constructor.
        /// </summary>
        public Base_inicial_15()
        {
        }
    }
}
