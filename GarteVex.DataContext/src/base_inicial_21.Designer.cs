using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using GarteVex.DataContext.Context;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    [DbContext(typeof(EFContext))]
    [Migration("20240815014658_base_inicial_21")]
    public partial class base_inicial_21 : Migration
    {
    }
}
