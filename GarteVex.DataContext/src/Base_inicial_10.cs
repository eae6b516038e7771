using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Context.EFContext))]
    [Migration("20240419151749_Base_inicial_10")]
    public partial class Base_inicial_10 : Migration
    {
    }
}
