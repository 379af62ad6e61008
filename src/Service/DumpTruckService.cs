/*
 * Keeps dump trucks and their live state on top of the common CrudService, where DeleteAsync
 * becomes a soft delete. Positions reach ApplyAsync by two paths: GetLastPositionAsync polls GPS51
 * for every effective truck with a GpsNo, and Receive51GpsForwardAsync takes one forwarded record.
 * ApplyAsync updates the truck, saves it, then hands the position to the truck log. Mileage runs
 * in two steps: QueryMileageDetailAsync lists one request per truck, and AnalyzeMileageDetailAsync
 * is then called once per request to fetch and store that truck's totals.
 */
using Microsoft.EntityFrameworkCore;

using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Gps51;
using RenneVik.Earthwork.Gps51.Request;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Enums;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// Dump trucks: CRUD with soft delete, their positions and mileage from GPS51, and the records
/// that GPS51 forwards.
/// </summary>
public class DumpTruckService(EarthworkDbContext db, CurrentUser user, Gps51Client gps51, ITruckLogService truckLogService)
    : CrudService<DumpTruck, DumpTruckItemResponse, DumpTruckResponse, SetDumpTruckRequest, KeyDumpTruckRequest, PageDumpTruckRequest, ListDumpTruckRequest>(db, user), IDumpTruckService
{
    /// <summary>
    /// Disabled trucks are left out; the list is ordered by Id, with each truck's Number as the
    /// text.
    /// </summary>
    public async Task<IEnumerable<ValueText<long>>> GetEffectiveItems(CancellationToken cancellationToken = default)
        => await Effective().Select(t => new ValueText<long> { Value = t.Id, Text = t.Number }).ToListAsync(cancellationToken);

    public async Task GetLastPositionAsync(CancellationToken cancellationToken = default)
    {
        // A truck without a GpsNo can't be matched to a GPS51 record, so it is skipped; with no
        // trucks left, GPS51 is not called.
        var trucks = await Effective().Where(t => t.GpsNo != null && t.GpsNo != "").ToListAsync(cancellationToken);
        if (trucks.Count == 0)
        {
            return;
        }
        // Distinct asks for a device shared by several trucks only once; a record whose Deviceid
        // matches no loaded truck is ignored.
        foreach (var record in await gps51.LastPositionAsync(trucks.Select(t => t.GpsNo).Distinct(), cancellationToken))
        {
            // The trucks are ordered by Id, so a GpsNo held by several trucks updates only the one
            // with the lowest Id.
            var truck = trucks.FirstOrDefault(t => t.GpsNo == record.Deviceid);
            if (truck != null)
            {
                await ApplyAsync(truck, record, cancellationToken);
            }
        }
    }

    public async Task<IEnumerable<AnalyzeMileageDetailResponse>> QueryMileageDetailAsync(CancellationToken cancellationToken = default)
    {
        // today is read once. Each request runs from yesterday's midnight to today's, so a run at
        // any hour covers the whole previous day.
        var today = DateTime.Today;
        return await Effective().Where(t => t.GpsNo != null && t.GpsNo != "")
            .Select(t => new AnalyzeMileageDetailResponse { Id = t.Id, GpsNo = t.GpsNo, BeginDate = today.AddDays(-1), EndDate = today })
            .ToListAsync(cancellationToken);
    }

    public async Task AnalyzeMileageDetailAsync(AnalyzeMileageDetailResponse request, CancellationToken cancellationToken = default)
    {
        // An Id that no longer finds a truck ends the step without calling GPS51.
        var truck = await FindAsync(request.Id, cancellationToken);
        if (truck == null)
        {
            return;
        }
        var days = await gps51.ReportMileageDetailAsync(request.GpsNo, request.BeginDate, request.EndDate, cancellationToken);
        // The stored totals are replaced, not added to: days of 120.4 and 80.3 give a
        // Totaldistance of 201.
        truck.Totaldistance = (int)Math.Round(days.Sum(d => d.Totaldistance));
        truck.Totalacc = (int)days.Sum(d => d.Totalacc);
        await Db.SaveChangesAsync(cancellationToken);
    }

    public async Task<bool> Receive51GpsForwardAsync(ForwardMessageRequest request, CancellationToken cancellationToken = default)
    {
        // An empty Deviceid returns false without a query. Unlike the polling path, disabled
        // trucks are matched here too, the lowest Id first.
        var truck = string.IsNullOrEmpty(request.Deviceid) ? null : await Db.Set<DumpTruck>().OrderBy(t => t.Id).FirstOrDefaultAsync(t => t.GpsNo == request.Deviceid, cancellationToken);
        if (truck == null)
        {
            return false;
        }
        await ApplyAsync(truck, request, cancellationToken);
        return true;
    }

    public override Task<bool> DeleteAsync(KeyDumpTruckRequest request, CancellationToken cancellationToken = default)
        => SoftDeleteAsync(request.Id, cancellationToken);

    /// <summary>
    /// A message's UserId wins over the signed-in user's.
    /// </summary>
    protected override long UserIdOf(SetDumpTruckRequest request) => request.UserId != 0 ? request.UserId : User.UserId;

    private IQueryable<DumpTruck> Effective() => Db.Set<DumpTruck>().Where(t => !t.IsDisabled).OrderBy(t => t.Id);

    /// <summary>
    /// Applies one GPS51 record to the truck (speed, position, oil, state) and writes the position
    /// through the truck log.
    /// </summary>
    private async Task ApplyAsync(DumpTruck truck, ForwardMessageRequest record, CancellationToken cancellationToken)
    {
        var position = record.ToTruckPosition(truck.GpsNo);
        truck.Speed = record.Speed;
        truck.CurrentPosition = position.Location.ToPosition();
        // Rounded to one decimal, so 57.26 becomes 57.3.
        truck.CurrentTotaloil = (decimal)Math.Round(record.Totaloil, 1);
        // The fix's age is checked first. A fix older than ten minutes is Offline whatever its
        // speed; a newer one is Moving when Speed is above 0 and Stopped at 0.
        truck.State = position.Time < DateTime.Now.AddMinutes(-10) ? DeviceStatus.Offline : record.Speed > 0 ? DeviceStatus.Moving : DeviceStatus.Stopped;
        truck.ModifyTime = DateTime.Now;
        // The truck is saved before the position goes to the truck log, so its new state is stored
        // even when that write fails.
        await Db.SaveChangesAsync(cancellationToken);
        await truckLogService.WriteAsync(position, cancellationToken);
    }
}
