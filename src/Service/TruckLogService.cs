using Mapster;

using Microsoft.EntityFrameworkCore;

using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Request;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// Turns truck positions into stays in work areas. Only writes are served, so it does not take
/// the common CRUD.
/// </summary>
public class TruckLogService(EarthworkDbContext db, IGeoFenceService geoFence) : ITruckLogService
{
    /// <summary>
    /// Extends the truck's latest log when it is for the area holding the position, else starts a
    /// new one; false for an unknown truck.
    /// </summary>
    public async Task<bool> WriteAsync(SetTruckPositionRequest request, CancellationToken cancellationToken = default)
    {
        if (!await db.Set<DumpTruck>().AnyAsync(t => t.GpsNo == request.TruckKey, cancellationToken))
        {
            return false;
        }
        foreach (var visit in await geoFence.GetTruckLogAsync(request, cancellationToken))
        {
            var latest = await db.Set<TruckLog>().Where(l => l.TruckId == visit.TruckId).OrderByDescending(l => l.Id).FirstOrDefaultAsync(cancellationToken);
            if (latest?.AreaId == visit.AreaId)
            {
                latest.InTime = visit.InTime < latest.InTime ? visit.InTime : latest.InTime;
                latest.OutTime = visit.OutTime > latest.OutTime ? visit.OutTime : latest.OutTime;
            }
            else
            {
                var log = visit.Adapt<TruckLog>();
                log.CreateTime = DateTime.Now;
                db.Add(log);
            }
            await db.SaveChangesAsync(cancellationToken);
        }
        return true;
    }
}
