/*
 * Feeds GPS51 track points into the truck log in windows that follow one another per device.
 * GetVehicleTrackLogAsync plans one window per truck, beginning where the distributed cache says
 * that truck's last window ended. AnalyzeVehicleTrackLogAsync then fetches the window, stores the
 * points not stored before and writes them through the truck log service. Only after that does it
 * move the cache entry on to the window's end.
 */
using System.Globalization;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Distributed;

using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Gps51;
using RenneVik.Earthwork.Gps51.Request;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// 车辆行驶轨迹服务: the trucks' GPS51 track points, fetched window by window and written through
/// the truck log.
/// </summary>
public class VehicleTrackLogService(EarthworkDbContext db, CurrentUser user, Gps51Client gps51, IDistributedCache cache, IDumpTruckService dumpTruckService, ITruckLogService truckLogService)
    : CrudService<VehicleTrackLog, VehicleTrackLogItemResponse, VehicleTrackLogResponse, SetVehicleTrackLogRequest, KeyVehicleTrackLogRequest, PageVehicleTrackLogRequest, ListVehicleTrackLogRequest>(db, user), IVehicleTrackLogService
{
    /// <summary>
    /// One window per effective truck with a GpsNo: from where its last one ended (today 00:00 at
    /// first) to now.
    /// </summary>
    public async Task<IEnumerable<AnalyzeVehicleTrackLogResponse>> GetVehicleTrackLogAsync(CancellationToken cancellationToken = default)
    {
        // The effective items carry the truck id as Value, which is matched against DumpTruck.Id;
        // trucks with a null or empty GpsNo get no window.
        var ids = (await dumpTruckService.GetEffectiveItems(cancellationToken)).Select(t => t.Value).ToList();
        var trucks = await Db.Set<DumpTruck>().Where(t => ids.Contains(t.Id) && t.GpsNo != null && t.GpsNo != "").OrderBy(t => t.Id).ToListAsync(cancellationToken);
        // Read once, so every window planned in this call ends at the same moment.
        var now = DateTime.Now;
        var windows = new List<AnalyzeVehicleTrackLogResponse>();
        foreach (var truck in trucks)
        {
            // The value was written in the round-trip format, so parsing it back keeps its Local
            // kind; with no entry yet the window starts at today's midnight.
            var begin = await cache.GetStringAsync(Key(truck.GpsNo), cancellationToken);
            windows.Add(new AnalyzeVehicleTrackLogResponse
            {
                Id = truck.Id,
                DeviceId = truck.GpsNo,
                BeginDate = begin == null ? DateTime.Today : DateTime.Parse(begin, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                EndDate = now,
            });
        }
        return windows;
    }

    /// <summary>
    /// Stores the window's points not stored yet and writes them through the truck log in time
    /// order; the window's end is where the next one begins.
    /// </summary>
    public async Task<string> AnalyzeVehicleTrackLogAsync(AnalyzeVehicleTrackLogResponse request, CancellationToken cancellationToken = default)
    {
        // Records sharing one Updatetime keep only the first, e.g. times 5, 5, 9 become 5, 9.
        var records = (await gps51.QueryTracksAsync(request.DeviceId, request.BeginDate, request.EndDate, cancellationToken))
            .DistinctBy(r => r.Updatetime).OrderBy(r => r.Updatetime).ToList();
        var times = records.Select(r => r.Updatetime).ToList();
        var stored = await Db.Set<VehicleTrackLog>().Where(p => p.DeviceId == request.DeviceId && times.Contains(p.UpdateTime))
            .Select(p => p.UpdateTime).ToListAsync(cancellationToken);
        // A point at the boundary shared by two windows can come back in both; this check against
        // the device's stored rows drops it the second time.
        var fresh = records.Where(r => !stored.Contains(r.Updatetime)).ToList();
        Db.AddRange(fresh.Select(r => new VehicleTrackLog
        {
            DeviceId = request.DeviceId,
            UpdateTime = r.Updatetime,
            Callat = r.Callat,
            Callon = r.Callon,
            Speed = r.Speed,
            Ad0 = r.Ad0,
            Ad1 = r.Ad1,
        }));
        // Saved before the truck log writes, which go one by one in time order because each
        // extends the truck's latest log or starts after it.
        await Db.SaveChangesAsync(cancellationToken);
        foreach (var record in fresh)
        {
            await truckLogService.WriteAsync(record.ToTruckPosition(request.DeviceId), cancellationToken);
        }
        // Written last, so a failure before this leaves the old begin in place and the next run
        // asks for the same window again.
        await cache.SetStringAsync(Key(request.DeviceId), request.EndDate.ToString("O", CultureInfo.InvariantCulture), cancellationToken);
        return request.DeviceId;
    }

    private static string Key(string gpsNo) => string.Format(Constant.VEHICLE_TRACK_KEY, gpsNo);
}
