using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using GarteVex.DataContext.Context;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    [DbContext(typeof(EFContext))]
    [Migration("20240423030454_Base_inicial_14")]
    public partial class Base_inicial_14 : Migration
    {
    }
}
