/*
 * Seeds trucks, work areas with their kinds, and truck logs straight into the database at fixed
 * times from T0. The hauling-log endpoints then pair visits to 取土 areas with later visits to 填土 or
 * 弃土 areas into hauls. Tests check the times, areas, kind, confirmation, and the distance and oil
 * taken from track points. They also cover the filters that the trajectory page, total volume and
 * export share, an area's workflow, and the CAP analyse message.
 */
using DotNetCore.CAP;

using Microsoft.Extensions.DependencyInjection;

using MiniExcelLibs;

using NetTopologySuite.Geometries;

using RenneVik.Core;
using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Response;

using static RenneVik.Enums.WorkAreaCategory;
using Kind = RenneVik.Enums.WorkAreaCategory;
using WorkAreaCategoryEntity = RenneVik.Earthwork.Entity.WorkAreaCategory;

namespace RenneVik.Earthwork.Tests;

[Collection("app")]
public class HaulingLogTests(AppFixture app)
{
    /// <summary>
    /// A fixed start keeps every seeded time and expected duration exact, whatever day the tests
    /// run.
    /// </summary>
    private static readonly DateTime T0 = new(2024, 5, 1, 8, 0, 0);

    /// <summary>
    /// A truck of a new project and areas of the given kinds (centres 120+i, 30), visited in the
    /// given order (default: each once), visit i from T0 + i h for 10 minutes.
    /// </summary>
    private async Task<(DumpTruck Truck, long[] Areas)> SeedAsync(string gpsNo, Kind[][] kinds, int[] visits = null)
    {
        var project = app.NewProject();
        var truck = new DumpTruck { Number = "车" + gpsNo, GpsNo = gpsNo, CargoCapacity = 12.5m, OwnerId = 1, ProjectId = project };
        var areas = kinds.Select((_, i) => new WorkArea { Name = $"{gpsNo}-{i}", Center = new Point(120 + i, 30) { SRID = 4326 }, ProjectId = project }).ToArray();
        await app.InDbAsync(async db =>
        {
            db.Add(truck);
            db.AddRange(areas);
            // Saving first gives the truck and the areas their ids, which the category rows and
            // truck logs below refer to.
            await db.SaveChangesAsync();
            db.AddRange(areas.SelectMany((a, i) => kinds[i].Select(k => new WorkAreaCategoryEntity { WAId = a.Id, Category = (int)k })));
            // With visits such as [0, 1, 2, 0], visit 3 goes back to area 0 at T0 + 3 h, so an
            // area may be visited more than once.
            db.AddRange((visits ?? Enumerable.Range(0, areas.Length).ToArray()).Select((a, i) => new TruckLog
            {
                TruckId = truck.Id, AreaId = areas[a].Id, InTime = T0.AddHours(i), OutTime = T0.AddHours(i).AddMinutes(10), IsValid = true,
            }));
            await db.SaveChangesAsync();
        });
        return (truck, areas.Select(a => a.Id).ToArray());
    }

    /// <summary>
    /// A track point at T0 plus the given minutes, always at longitude 120, so only the latitude
    /// moves the truck.
    /// </summary>
    private static VehicleTrackLog Track(string gpsNo, int minutes, double lat, int ad0, int ad1) => new()
    {
        DeviceId = gpsNo, UpdateTime = new DateTimeOffset(T0.AddMinutes(minutes)).ToUnixTimeMilliseconds(), Callon = 120, Callat = lat, Ad0 = ad0, Ad1 = ad1,
    };

    private Task<List<AnalyzeHaulingLogResponse>> AnalyzeAsync(string gpsNo)
        => app.PostAsync<List<AnalyzeHaulingLogResponse>>($"HaulingLog/AnalyzeHauling?deviceId={gpsNo}");

    private Task<HaulingLogResponse> GetAsync(long id) => app.PostAsync<HaulingLogResponse>("HaulingLog/Get", new { id });

    private Task<PagedList<WorkTrajectoryResponse>> TrajectoriesAsync(object filter)
        => app.PostAsync<PagedList<WorkTrajectoryResponse>>("HaulingLog/GetWorkTrajectoryPage", filter);

    /// <summary>
    /// Three hauls: 填土 confirmed, 填土 unconfirmed (area 3 is both), 弃土 confirmed.
    /// </summary>
    private async Task<(DumpTruck Truck, long[] Areas)> ThreeHaulsAsync(string gpsNo)
    {
        // Visiting the six areas in order makes three take-then-unload pairs: 0 to 1, 2 to 3 and 4
        // to 5.
        var seeded = await SeedAsync(gpsNo, [[取土], [填土], [取土], [填土, 弃土], [取土], [弃土]]);
        Assert.Equal(3, (await AnalyzeAsync(gpsNo)).Count);
        return seeded;
    }

    [Fact]
    public async Task VisitsFromTakeToFillGiveOneHaulOnce()
    {
        var (truck, areas) = await SeedAsync("HL6-1", [[填土], [取土], [填土]]);

        // Visit 0 unloads before any take and gives no haul. The haul runs from the take at T0 + 1
        // h to leaving the fill area at T0 + 2 h 10 min.
        var haul = Assert.Single(await AnalyzeAsync("HL6-1"));
        Assert.Equal(("HL6-1", T0.AddHours(1), T0.AddHours(2).AddMinutes(10)), (haul.GpsNo, haul.UpInTime, haul.DownOutTime));
        var saved = await GetAsync(haul.Id);
        Assert.Equal((truck.Id, areas[1], "121,30", areas[2], "122,30", T0.AddHours(2)), (saved.TruckId, saved.UpAreaId, saved.UpPosition, saved.DownAreaId, saved.DownPosition, saved.DownInTime));
        // Duration is the 70 minutes in seconds, which is 4200, and Volume is the truck's
        // CargoCapacity of 12.5.
        Assert.Equal((4200L, 12.5m, 2, true, true, truck.ProjectId), (saved.Duration, saved.Volume, saved.Category, saved.IsComfirm, saved.IsValid, saved.ProjectId));
        // A second analysis finds nothing new, so visits that were already paired are not used
        // again.
        Assert.Empty(await AnalyzeAsync("HL6-1"));
    }

    [Fact]
    public async Task UnloadingInFillAndDumpAreaIsUnconfirmedFillUntilSet()
    {
        await SeedAsync("HL6-2", [[取土], [填土, 弃土]]);

        var id = Assert.Single(await AnalyzeAsync("HL6-2")).Id;
        var haul = await GetAsync(id);
        // Both kinds on the unloading area leave the choice open, giving category 2 with IsComfirm
        // false until SetCategory and SetComfirm are called.
        Assert.Equal((2, false), (haul.Category, haul.IsComfirm));

        Assert.True(await app.PostAsync<bool>("HaulingLog/SetCategory", new { key = id, value = 3 }));
        Assert.True(await app.PostAsync<bool>("HaulingLog/SetComfirm", new { key = id, value = true }));
        haul = await GetAsync(id);
        Assert.Equal((3, true), (haul.Category, haul.IsComfirm));
        // A key that matches no haul gets false.
        Assert.False(await app.PostAsync<bool>("HaulingLog/SetComfirm", new { key = -1, value = true }));
    }

    [Fact]
    public async Task DistanceAndOilComeFromTheTrackPointsOfTheHaul()
    {
        var (truck, _) = await SeedAsync("HL6-3", [[取土], [填土]]);
        var haul = Assert.Single(await AnalyzeAsync("HL6-3"));
        await app.InDbAsync(db =>
        {
            // The points are at 0, 30, 70 and 180 minutes, and the haul runs from T0 to T0 + 70
            // min, so the last point falls outside it.
            db.AddRange(Track("HL6-3", 0, 30, 5000, 3000), Track("HL6-3", 30, 30.01, 4000, 3000), Track("HL6-3", 70, 30.02, 4000, 2950), Track("HL6-3", 180, 31, 6000, 3000));
            return db.SaveChangesAsync();
        });

        await app.PostAsync<object>("HaulingLog/AnalyzeOilManHourByTime", haul);
        var saved = await GetAsync(haul.Id);
        // Three points fall inside the haul, with both ends included, and two 0.01° latitude steps
        // give 2.22 km.
        Assert.Equal((2.22m, 10.5m, 3), (saved.Distance, saved.Totaloil, saved.Tracks.NumPoints));
        var points = Assert.Single((await TrajectoriesAsync(new { dumpTruckId = truck.Id })).Items).TrackPoints;
        // The trajectory keeps its points in time order.
        Assert.Equal([30, 30.01, 30.02], points.Select(p => p.Y));

        // From 30 minutes to 3 hours the tank fills up: the oil used is 0, not negative.
        haul.UpInTime = T0.AddMinutes(30);
        haul.DownOutTime = T0.AddHours(3);
        await app.PostAsync<object>("HaulingLog/AnalyzeOilManHourByTime", haul);
        Assert.Equal(0m, (await GetAsync(haul.Id)).Totaloil);
    }

    [Fact]
    public async Task TrajectoryPageAndTotalVolumeShareTheFilters()
    {
        var (truck, areas) = await ThreeHaulsAsync("HL6-4");

        // Two hauls have category 2: the confirmed 0 to 1 and the unconfirmed 2 to 3. With isAll
        // false, only the unconfirmed one is returned.
        var page = await TrajectoriesAsync(new { dumpTruckId = truck.Id, category = new[] { 2 }, isAll = false });
        var item = Assert.Single(page.Items);
        Assert.Equal((1, "车HL6-4", "HL6-4-2", "HL6-4-3"), (page.TotalCount, item.Number, item.UpAreaName, item.DownAreaName));
        Assert.Equal((T0.AddHours(2), T0.AddHours(3).AddMinutes(10), "填土（待确认）"), (item.InTime, item.OutTime, item.CategoryTxt));

        // An empty category array filters nothing, so all three hauls count.
        Assert.Equal(3, (await TrajectoriesAsync(new { dumpTruckId = truck.Id, category = Array.Empty<int>() })).TotalCount);
        // Area 5 is only in the last haul, as its unloading side.
        Assert.Equal(1, (await TrajectoriesAsync(new { workAreaId = areas[5] })).TotalCount);
        // The hauls start at T0, T0 + 2 h and T0 + 4 h, and two of them fall in this range.
        Assert.Equal(2, (await TrajectoriesAsync(new { dumpTruckId = truck.Id, minDate = T0.AddHours(1), maxDate = T0.AddHours(4) })).TotalCount);

        var total = await app.PostAsync<ValueText<decimal, int>>("HaulingLog/GetTotalVolume", new { dumpTruckId = truck.Id });
        // The volume is the three hauls at 12.5 each, which is 37.5.
        Assert.Equal((37.5m, 1), (total.Value, total.Text));
    }

    [Fact]
    public async Task ExportHasAllMatchingRowsWithColumnsInIndexOrder()
    {
        var (truck, _) = await ThreeHaulsAsync("HL6-5");

        // The export ignores pageSize 1: all three hauls come out after the header, with the
        // latest first.
        var response = await app.PostAsync("HaulingLog/ExportWorkTrajectoryPage", new { dumpTruckId = truck.Id, pageSize = 1 });
        var rows = MiniExcel.Query(await response.Content.ReadAsStreamAsync(), excelType: ExcelType.XLSX)
            .Select(r => ((IDictionary<string, object>)r).Values.Select(v => v?.ToString()).ToList()).ToList();
        Assert.Equal(["土方车牌号", "业务类型", "上游作业面", "下游作业面", "开始时间", "结束时间", "业务周期时间（H:M）", "运距（KM）", "运距油耗（L）"], rows[0]);
        Assert.Equal(4, rows.Count);
        Assert.Equal(["车HL6-5", "弃土", "HL6-5-4", "HL6-5-5"], rows[1].Take(4));
        // Column 6 holds the 70-minute duration as hours and minutes.
        Assert.Equal("01:10", rows[1][6]);
    }

    [Fact]
    public async Task WorkflowOfAnAreaGivesTheTimesOfItsSide()
    {
        // Area 0 loads the first haul (visit 0) and unloads the second (visit 3).
        var (_, areas) = await SeedAsync("HL6-7", [[取土, 填土], [填土], [取土]], [0, 1, 2, 0]);
        Assert.Equal(2, (await AnalyzeAsync("HL6-7")).Count);

        var page = await app.PostAsync<PagedList<WorkflowResponse>>("HaulingLog/GetWorkflowPage", new { workAreaId = areas[0] });
        // The page lists area 0's own visit in each haul, with the later unloading first.
        Assert.Equal([(T0.AddHours(3), T0.AddHours(3).AddMinutes(10)), (T0, T0.AddMinutes(10))], page.Items.Select(w => (w.InTime, w.OutTime)));
        Assert.All(page.Items, w => Assert.Equal(("车HL6-7", 12.5m), (w.Number, w.Volume)));
    }

    [Fact]
    public async Task AnalyzeMessageStoresTheNewHaulWithItsDistanceAndOil()
    {
        var (truck, _) = await SeedAsync("HL6-8", [[取土], [弃土]]);
        await app.InDbAsync(db =>
        {
            db.AddRange(Track("HL6-8", 0, 30, 600, 300), Track("HL6-8", 60, 30.01, 200, 200));
            return db.SaveChangesAsync();
        });

        await app.Services.GetRequiredService<ICapPublisher>().PublishAsync("earthwork.haulinglog.analyze", "HL6-8");
        WorkTrajectoryResponse haul = null;
        // The loop waits for the oil and not just the row, since the haul can be visible before
        // its oil is stored, and it runs for at most 100 × 100 ms.
        for (var i = 0; i < 100 && haul?.Totaloil != 5m; i++)
        {
            await Task.Delay(100);
            haul = (await TrajectoriesAsync(new { dumpTruckId = truck.Id })).Items.SingleOrDefault();
        }
        // One 0.01° step gives 1.11 km.
        Assert.Equal((1.11m, 5m), (haul?.Distance, haul?.Totaloil));
    }
}
