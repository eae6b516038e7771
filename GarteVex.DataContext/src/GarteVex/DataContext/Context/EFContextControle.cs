using Microsoft.EntityFrameworkCore;

namespace GarteVex.DataContext.Context
{
    /// <summary>
    /// Context of the control side, on the same database as EFContext.
    /// </summary>
    public class EFContextControle : DbContext
    {
        public EFContextControle(DbContextOptions<EFContextControle> options) : base(options)
        {
        }
    }
}
