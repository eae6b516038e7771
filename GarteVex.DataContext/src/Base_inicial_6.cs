using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using GarteVex.DataContext.Context;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    public partial class Base_inicial_6 : Migration
    {
    }
}
