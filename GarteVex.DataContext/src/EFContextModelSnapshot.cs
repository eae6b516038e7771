using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace GarteVex.DataContext.Migrations
{
    partial class EFContextModelSnapshot : ModelSnapshot
    {
    }
}
