using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using GarteVex.DataContext.Context;

#nullable disable

namespace GarteVex.DataContext.Migrations{
    [DbContext(typeof(EFContext))]
    [Migration("20240418032520_base_inicial_5")]
    public partial class base_inicial_5 : Migration{

    }
}
