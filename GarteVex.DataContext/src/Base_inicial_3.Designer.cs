using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using GarteVex.DataContext.Context;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    [DbContext(typeof(EFContext))]
    [Migration("20240416181623_Base_inicial_3")]
    public partial class Base_inicial_3 : Migration
    {
    }
}
