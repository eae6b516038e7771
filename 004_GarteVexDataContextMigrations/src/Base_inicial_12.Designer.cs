using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using GarteVex.DataContext.Context;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    [DbContext(typeof(EFContext))]
    [Migration("20240422143123_Base_inicial_12")]
    public partial class Base_inicial_12 : Migration
    {
    }
}
