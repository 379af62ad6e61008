/*
 * Derives hauls from the visits that TruckLogService records and serves them for reading.
 * AnalyzeHaulingAsync pairs a truck's consecutive visits into hauls from loading to unloading,
 * saves them and returns their Ids and times. Its subscriber then sends each haul to
 * AnalyzeOilManHourByTimeAsync, which adds the track, distance and oil from the VehicleTrackLog
 * points in that time span. For reading, InRange filters by area and dates, Matching adds truck,
 * category and confirmation, and Trajectories builds the rows that the page and the export share.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Enums;

using WorkAreaCategory = RenneVik.Enums.WorkAreaCategory;
using WorkAreaCategoryEntity = RenneVik.Earthwork.Entity.WorkAreaCategory;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// 土方运输日志服务: hauls from the trucks' visits, their distance and oil, queries and export.
/// </summary>
public class HaulingLogService(EarthworkDbContext db, CurrentUser user)
    : CrudService<HaulingLog, HaulingLogItemResponse, HaulingLogResponse, SetHaulingLogRequest, KeyHaulingLogRequest, PageHaulingLogRequest, ListHaulingLogRequest>(db, user), IHaulingLogService
{
    /// <summary>
    /// The radius used by GreatCircleKm, so distances come out in km.
    /// </summary>
    private const double EarthRadiusKm = 6371.0088;

    /// <summary>
    /// An unknown deviceId returns an empty list and saves nothing.
    /// </summary>
    public async Task<IEnumerable<AnalyzeHaulingLogResponse>> AnalyzeHaulingAsync(string deviceId, CancellationToken cancellationToken = default)
    {
        var truck = await Db.Set<DumpTruck>().FirstOrDefaultAsync(t => t.GpsNo == deviceId, cancellationToken);
        if (truck == null)
        {
            return [];
        }
        // The latest haul's unloading visit may be the loading visit of the next one.
        var since = await Db.Set<HaulingLog>().Where(h => h.TruckId == truck.Id).MaxAsync(h => (DateTime?)h.DownInTime, cancellationToken);
        // With no earlier haul, since is null and every visit is read. Id breaks ties in InTime,
        // so the pairing order is stable.
        var visits = await Db.Set<TruckLog>().Where(l => l.TruckId == truck.Id && (since == null || l.InTime >= since))
            .OrderBy(l => l.InTime).ThenBy(l => l.Id).ToListAsync(cancellationToken);
        var areaIds = visits.Select(v => v.AreaId).Distinct().ToList();
        // A lookup gives an empty sequence for a missing key, so an area with no kinds is never a
        // loading or unloading area.
        var kinds = (await Db.Set<WorkAreaCategoryEntity>().Where(c => areaIds.Contains(c.WAId)).ToListAsync(cancellationToken))
            .ToLookup(c => c.WAId, c => (WorkAreaCategory)c.Category);
        var centres = await Db.Set<WorkArea>().Where(a => areaIds.Contains(a.Id)).ToDictionaryAsync(a => a.Id, a => a.Center, cancellationToken);
        var hauls = new List<HaulingLog>();
        // Each visit is paired with the next. Visits A (取土), B (填土), C (取土) and D (弃土) give the
        // pairs AB, BC and CD: AB becomes a 填土 haul, CD a 弃土 haul, and BC is skipped because B is
        // not 取土.
        foreach (var (up, down) in visits.Zip(visits.Skip(1)))
        {
            var fill = kinds[down.AreaId].Contains(WorkAreaCategory.填土);
            var dump = kinds[down.AreaId].Contains(WorkAreaCategory.弃土);
            // A pair is kept only when the truck moved between two areas, loading in a 取土 area and
            // unloading in a 填土 or 弃土 one.
            if (up.AreaId == down.AreaId || !kinds[up.AreaId].Contains(WorkAreaCategory.取土) || !fill && !dump)
            {
                continue;
            }
            // An unloading area that is both 填土 and 弃土 gives Category 填土 with IsComfirm false, so
            // the haul is listed even when IsAll is false. Duration runs from arrival at loading
            // to departure from unloading: 08:00 to 08:45 gives 2700 seconds.
            hauls.Add(new HaulingLog
            {
                TruckId = truck.Id,
                Category = (int)(fill ? TransportCategory.填土 : TransportCategory.弃土),
                IsComfirm = !(fill && dump),
                UpAreaId = up.AreaId,
                UpPosition = centres.GetValueOrDefault(up.AreaId).ToPosition(),
                UpInTime = up.InTime,
                UpOutTime = up.OutTime,
                DownAreaId = down.AreaId,
                DownPosition = centres.GetValueOrDefault(down.AreaId).ToPosition(),
                DownInTime = down.InTime,
                DownOutTime = down.OutTime,
                Duration = (long)(down.OutTime - up.InTime).TotalSeconds,
                Volume = truck.CargoCapacity,
                IsValid = true,
                OwnerId = truck.OwnerId,
                ProjectId = truck.ProjectId,
                CreateBy = User.UserId,
                CreateTime = DateTime.Now,
            });
        }
        // SaveChangesAsync fills in the generated Ids that the returned responses carry on to the
        // oil step.
        Db.AddRange(hauls);
        await Db.SaveChangesAsync(cancellationToken);
        return hauls.Select(h => new AnalyzeHaulingLogResponse { Id = h.Id, GpsNo = deviceId, UpInTime = h.UpInTime, DownOutTime = h.DownOutTime }).ToList();
    }

    public async Task AnalyzeOilManHourByTimeAsync(AnalyzeHaulingLogResponse request, CancellationToken cancellationToken = default)
    {
        var haul = await FindAsync(request.Id, cancellationToken);
        // Both ends are turned into Unix milliseconds to match UpdateTime; a DateTime that is not
        // of Utc kind is converted with the local offset.
        long from = new DateTimeOffset(request.UpInTime).ToUnixTimeMilliseconds(), to = new DateTimeOffset(request.DownOutTime).ToUnixTimeMilliseconds();
        var points = await Db.Set<VehicleTrackLog>().Where(p => p.DeviceId == request.GpsNo && p.UpdateTime >= from && p.UpdateTime <= to)
            .OrderBy(p => p.UpdateTime).ToListAsync(cancellationToken);
        // The points are read even for an unknown haul. With no haul, or with fewer than two
        // points, nothing changes.
        if (haul == null || points.Count < 2)
        {
            return;
        }
        // Callon becomes X and Callat becomes Y, with the points in time order.
        haul.Tracks = ObjectExtentions.factory.CreateLineString(points.Select(p => new Coordinate(p.Callon, p.Callat)).ToArray());
        // The distances between consecutive points are summed, then rounded to 2 decimals; two
        // points one degree of latitude apart add about 111.19 km.
        haul.Distance = Math.Round((decimal)points.Zip(points.Skip(1), GreatCircleKm).Sum(), 2);
        // Oil is the drop in Ad0 + Ad1 from the first point to the last, divided by 100: a fall
        // from 5000 to 4200 gives 8, and a rise gives 0.
        haul.Totaloil = Math.Max(0, points[0].Ad0 + points[0].Ad1 - points[^1].Ad0 - points[^1].Ad1) / 100m;
        await Db.SaveChangesAsync(cancellationToken);
    }

    /// <summary>
    /// Each row on the page also gets TrackPoints from its Tracks coordinates, or null when Tracks
    /// is null.
    /// </summary>
    public Task<IPagedList<WorkTrajectoryResponse>> GetWorkTrajectoryPageAsync(PageTrackFilterRequest request, CancellationToken cancellationToken = default)
        => ToPageAsync(Trajectories(request), request, r =>
        {
            r.TrackPoints = r.Tracks?.Coordinates.Select(c => new CoordinatePoint { X = c.X, Y = c.Y }).ToList();
            return r;
        }, cancellationToken);

    /// <summary>
    /// Exports every matching row, without paging, in the page's order.
    /// </summary>
    public async Task<FileResult> ExportWorkTrajectoryPageAsync(PageTrackFilterRequest request, CancellationToken cancellationToken = default)
        => await ExcelExport.ToFileAsync(await Trajectories(request).ToListAsync(cancellationToken), "运输记录.xlsx", cancellationToken);

    public async Task<ValueText<decimal, int>> GetTotalVolumeAsync(PageTrackFilterRequest request, CancellationToken cancellationToken = default)
    {
        // Runs two queries: Value sums Volume over all matching hauls, and Text counts those whose
        // IsComfirm is false.
        var hauls = Matching(request);
        return new()
        {
            Value = await hauls.SumAsync(h => h.Volume, cancellationToken),
            Text = await hauls.CountAsync(h => !h.IsComfirm, cancellationToken),
        };
    }

    /// <summary>
    /// InTime and OutTime are the loading times when WorkAreaId is the haul's loading area, and the
    /// unloading times otherwise; with WorkAreaId 0, any haul whose UpAreaId is not 0 shows its
    /// unloading times.
    /// </summary>
    public Task<IPagedList<WorkflowResponse>> GetWorkflowPageAsync(DateFilterRequest request, CancellationToken cancellationToken = default)
        => ToPageAsync(InRange(request).OrderByDescending(h => h.UpInTime).ThenByDescending(h => h.Id).Select(h => new WorkflowResponse
        {
            Id = h.Id,
            Number = Db.Set<DumpTruck>().Where(t => t.Id == h.TruckId).Select(t => t.Number).FirstOrDefault(),
            Volume = h.Volume,
            InTime = h.UpAreaId == request.WorkAreaId ? h.UpInTime : h.DownInTime,
            OutTime = h.UpAreaId == request.WorkAreaId ? h.UpOutTime : h.DownOutTime,
        }), request, r => r, cancellationToken);

    /// <summary>
    /// ExecuteUpdateAsync writes to the database without loading the haul; an Id that matches no
    /// row returns false.
    /// </summary>
    public async Task<bool> SetCategoryAsync([FromBody] KeyValuePair<long, TransportCategory> request, CancellationToken cancellationToken = default)
        => await Db.Set<HaulingLog>().Where(h => h.Id == request.Key)
            .ExecuteUpdateAsync(s => s.SetProperty(h => h.Category, (int)request.Value), cancellationToken) > 0;

    /// <summary>
    /// Works as SetCategoryAsync does, for IsComfirm.
    /// </summary>
    public async Task<bool> SetComfirmAsync([FromBody] KeyValuePair<long, bool> request, CancellationToken cancellationToken = default)
        => await Db.Set<HaulingLog>().Where(h => h.Id == request.Key)
            .ExecuteUpdateAsync(s => s.SetProperty(h => h.IsComfirm, request.Value), cancellationToken) > 0;

    /// <summary>
    /// The hauls in or out of WorkAreaId (0 = all) with UpInTime within MinDate and MaxDate.
    /// </summary>
    private IQueryable<HaulingLog> InRange(DateFilterRequest request)
        => Db.Set<HaulingLog>().Where(h => (request.WorkAreaId == 0 || h.UpAreaId == request.WorkAreaId || h.DownAreaId == request.WorkAreaId)
            && (request.MinDate == null || h.UpInTime >= request.MinDate)
            && (request.MaxDate == null || h.UpInTime <= request.MaxDate));

    /// <summary>
    /// The filters of the trajectory page, its export and the total volume.
    /// </summary>
    private IQueryable<HaulingLog> Matching(PageTrackFilterRequest request)
    {
        // A null or empty Category list applies no category filter.
        var categories = (request.Category ?? []).Select(c => (int)c).ToList();
        // DumpTruckId 0 means every truck. Unless IsAll is set, only hauls whose IsComfirm is
        // false are kept.
        return InRange(request).Where(h => (request.DumpTruckId == 0 || h.TruckId == request.DumpTruckId)
            && (categories.Count == 0 || categories.Contains(h.Category))
            && (request.IsAll || !h.IsComfirm));
    }

    /// <summary>
    /// The truck number and the area names come from subqueries and are null when the row they
    /// point to is missing.
    /// </summary>
    private IQueryable<WorkTrajectoryResponse> Trajectories(PageTrackFilterRequest request)
        => Matching(request).OrderByDescending(h => h.UpInTime).ThenByDescending(h => h.Id).Select(h => new WorkTrajectoryResponse
        {
            Id = h.Id,
            Number = Db.Set<DumpTruck>().Where(t => t.Id == h.TruckId).Select(t => t.Number).FirstOrDefault(),
            UpAreaName = Db.Set<WorkArea>().Where(a => a.Id == h.UpAreaId).Select(a => a.Name).FirstOrDefault(),
            DownAreaName = Db.Set<WorkArea>().Where(a => a.Id == h.DownAreaId).Select(a => a.Name).FirstOrDefault(),
            Category = (TransportCategory)h.Category,
            IsComfirm = h.IsComfirm,
            Duration = h.Duration,
            Volume = h.Volume,
            Distance = h.Distance,
            Totaloil = h.Totaloil,
            Tracks = h.Tracks,
            InTime = h.UpInTime,
            OutTime = h.DownOutTime,
        });

    /// <summary>
    /// Haversine distance between two track points in km.
    /// </summary>
    private static double GreatCircleKm(VehicleTrackLog a, VehicleTrackLog b)
    {
        // The standard haversine formula on degrees converted to radians; h is the squared
        // half-chord between the two points.
        double Rad(double degrees) => degrees * Math.PI / 180;
        var h = Math.Pow(Math.Sin(Rad(b.Callat - a.Callat) / 2), 2)
            + Math.Cos(Rad(a.Callat)) * Math.Cos(Rad(b.Callat)) * Math.Pow(Math.Sin(Rad(b.Callon - a.Callon) / 2), 2);
        return 2 * EarthRadiusKm * Math.Asin(Math.Sqrt(h));
    }
}
