/*
 * Maps the module's seven entities onto PostgreSQL tables and enables postgis for the geometry
 * columns of HaulingLog and WorkArea. Query filters on IsDeleted make every query on DumpTruck or
 * WorkArea skip soft-deleted rows, lookups by Id included.
 */
using Microsoft.EntityFrameworkCore;

using RenneVik.Earthwork.Entity;
using DeviceStatus = RenneVik.Enums.DeviceStatus;

namespace RenneVik.Earthwork;

/// <summary>
/// The module's tables on PostgreSQL with PostGIS.
/// </summary>
public class EarthworkDbContext(DbContextOptions<EarthworkDbContext> options) : DbContext(options)
{
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.HasPostgresExtension("postgis");
        modelBuilder.Entity<DumpTruck>(e =>
        {
            e.ToTable(TableNames.DumpTruck);
            // State is stored as its Value text and read back with DeviceStatus.Parse, so a stored
            // name that Parse does not know reads as null.
            e.Property(p => p.State).HasConversion(v => v.Value, v => DeviceStatus.Parse(v));
            e.HasQueryFilter(p => !p.IsDeleted);
        });
        modelBuilder.Entity<HaulingLog>().ToTable(TableNames.HaulingLog).Property(p => p.Tracks).HasColumnType("geometry");
        modelBuilder.Entity<TruckLog>();
        modelBuilder.Entity<VehicleTrackLog>();
        modelBuilder.Entity<WorkArea>(e =>
        {
            e.ToTable(TableNames.WorkArea);
            e.Property(p => p.FenceArea).HasColumnType("geometry");
            e.Property(p => p.Center).HasColumnType("geometry");
            e.HasQueryFilter(p => !p.IsDeleted);
        });
        modelBuilder.Entity<WorkAreaCategory>().ToTable(TableNames.WorkAreaCategory);
        modelBuilder.Entity<WorkAreaStats>().ToTable(TableNames.WorkAreaStats);
    }
}
