/*
 * Answers fence questions for trucks and work areas. Each project's fences are held in the memory
 * cache under GeoFence:{projectId}, as a map from area Id to polygon. The map is loaded on first
 * use and replaced by RefreshAsync after WorkAreaService changes an area. A position becomes one
 * visit for each fence that contains it, with InTime and OutTime both set to the position's time.
 * CheckIntersectionAsync reads the database, not the cache.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;

using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// The live fences of each project (not deleted, not disabled), kept in the memory cache by project.
/// </summary>
public class GeoFenceService(EarthworkDbContext db, IMemoryCache cache) : IGeoFenceService
{
    /// <summary>
    /// Set is called without an expiry, so the entry stays until the next refresh or until it is
    /// evicted.
    /// </summary>
    public async Task RefreshAsync(long projectId, CancellationToken cancellationToken = default)
        => cache.Set(Key(projectId), await LoadAsync(projectId, cancellationToken));

    public async Task<IEnumerable<TruckLogResponse>> GetTruckLogAsync(SetTruckPositionRequest request, CancellationToken cancellationToken = default)
    {
        // Takes any truck with that GpsNo, disabled trucks included.
        var truck = await db.Set<DumpTruck>().AsNoTracking().FirstOrDefaultAsync(t => t.GpsNo == request.TruckKey, cancellationToken);
        if (truck == null)
        {
            return [];
        }
        // Only the first lookup for a project after start-up loads its fences from the database.
        var fences = await cache.GetOrCreateAsync(Key(truck.ProjectId), _ => LoadAsync(truck.ProjectId, cancellationToken));
        // Under Contains, a point on a fence's edge is not inside. Overlapping fences give one
        // visit each.
        return fences.Where(f => f.Value.Contains(request.Location)).Select(f => new TruckLogResponse
        {
            TruckId = truck.Id,
            AreaId = f.Key,
            InTime = request.Time,
            OutTime = request.Time,
            IsValid = true,
            OwnerId = truck.OwnerId,
            ProjectId = truck.ProjectId,
        }).ToList();
    }

    /// <summary>
    /// request.Id is excluded so that an edited area is not compared with its own stored fence.
    /// Intersects also counts fences that only touch.
    /// </summary>
    public async Task<IEnumerable<long>> CheckIntersectionAsync(SetBaseWorkAreaRequest request, long projectId, CancellationToken cancellationToken = default)
    {
        var fence = request.FenceAreaItems.ToGeoPolygon();
        return await db.Set<WorkArea>()
            .Where(a => a.ProjectId == projectId && a.Id != request.Id && a.FenceArea.Intersects(fence))
            .Select(a => a.Id)
            .ToListAsync(cancellationToken);
    }

    private static string Key(long projectId) => $"GeoFence:{projectId}";

    /// <summary>
    /// Disabled areas are left out, so positions inside them make no visits.
    /// </summary>
    private Task<Dictionary<long, Polygon>> LoadAsync(long projectId, CancellationToken cancellationToken)
        => db.Set<WorkArea>()
            .Where(a => a.ProjectId == projectId && !a.IsDisabled)
            .ToDictionaryAsync(a => a.Id, a => a.FenceArea, cancellationToken);
}
