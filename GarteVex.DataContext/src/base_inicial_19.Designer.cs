using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using GarteVex.DataContext.Context;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    public partial class base_inicial_19 : Migration
    {
    }
}
