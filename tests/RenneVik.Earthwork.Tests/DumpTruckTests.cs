/*
 * Drives the dump-truck endpoints through the fixture's HTTP helpers, with each test in a project
 * of its own so its rows don't mix with those of other tests. Trucks are set and deleted, and
 * positions are reported for their GPS numbers. Those positions are then pulled in by
 * GetLastPosition or a forwarded record, yesterday's mileage is analysed, and a CAP message
 * creates a truck in the background. State is checked through the page endpoint and straight in
 * the database via InDbAsync.
 */
using System.Globalization;

using DotNetCore.CAP;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

using RenneVik.Core;
using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Gps51.Request;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

using WorkAreaCategory = RenneVik.Enums.WorkAreaCategory;

namespace RenneVik.Earthwork.Tests;

/// <summary>
/// Dump trucks with the GPS51 stand-in running: devices report to it over HTTP, the program asks it.
/// Numbers and GpsNos (the same) carry a run id, as the stand-in may outlive one test run.
/// </summary>
[Collection("app")]
public class DumpTruckTests(AppFixture app)
{
    [Fact]
    public async Task TrucksTakeTheUsersProjectAndDeletedOnesAreGone()
    {
        var project = app.NewProject();
        var kept = await app.SetTruckAsync(project, "kept");
        var gone = await app.SetTruckAsync(project, "gone");

        var truck = await app.PostAsync<DumpTruckResponse>("DumpTruck/Get", new KeyDumpTruckRequest { Id = kept }, project);
        // Owner 1 and creator 7 are what a truck set through SetTruckAsync in the user's project
        // is expected to carry.
        Assert.Equal((project, 1L, 7L), (truck.ProjectId, truck.OwnerId, truck.CreateBy));
        Assert.True(await app.PostAsync<bool>("DumpTruck/Delete", new KeyDumpTruckRequest { Id = gone }, project));

        var page = await PageAsync(project);
        Assert.Contains(page, t => t.Id == kept);
        Assert.DoesNotContain(page, t => t.Id == gone);
        // Effective items pair each truck's id (Value) with its GPS number (Text), and the deleted
        // truck must be absent.
        var effective = await app.PostAsync<List<ValueText<long>>>("DumpTruck/GetEffectiveItems", null, project);
        Assert.Contains(effective, t => t.Value == kept && t.Text == app.Gps(project, "kept"));
        Assert.DoesNotContain(effective, t => t.Value == gone);
        await app.InDbAsync(async db =>
        {
            // IgnoreQueryFilters bypasses EF Core global query filters, so the soft-deleted row
            // that the page no longer shows can still be found to check who deleted it.
            var row = await db.Set<DumpTruck>().IgnoreQueryFilters().SingleAsync(t => t.Id == gone);
            Assert.Equal((true, 7L), (row.IsDeleted, row.DeleteBy));
        });
    }

    [Fact]
    public async Task LastPositionsSetTheTrucksAndLogTheOneInAWorkArea()
    {
        var project = app.NewProject();
        var inside = await app.SetTruckAsync(project, "inside");
        var offline = await app.SetTruckAsync(project, "offline");
        Assert.True(await app.PostAsync<bool>("WorkArea/SetWorkArea", new WorkAreaCategoryRequest
        {
            Name = $"{project}-pit",
            FenceAreaItems = [new() { X = 120, Y = 30 }, new() { X = 120.01, Y = 30 }, new() { X = 120.01, Y = 30.01 }, new() { X = 120, Y = 30.01 }],
            CenterCoordinate = new() { X = 120.005, Y = 30.005 },
            Categorys = [WorkAreaCategory.取土],
        }, project));
        // The inside truck reports twice, and its last position must show the later report, at
        // speed 0 inside the square.
        await app.ReportAsync(app.Gps(project, "inside"), 120.004, 30.004, 20000, DateTime.Now.AddMinutes(-2));
        await app.ReportAsync(app.Gps(project, "inside"), 120.005, 30.005, 0, DateTime.Now);
        // A report half an hour old must mark the truck Offline despite its speed of 30000. Its
        // point at 120.5,30.5 lies outside the square, so no truck log may be written for it.
        await app.ReportAsync(app.Gps(project, "offline"), 120.5, 30.5, 30000, DateTime.Now.AddMinutes(-30));

        Assert.True((await app.PostAsync("DumpTruck/GetLastPosition", null, project)).IsSuccessStatusCode);

        var truck = await GetAsync(inside, project);
        Assert.Equal((0d, "120.005,30.005", "Stopped", 12.3m), (truck.Speed, truck.CurrentPosition, truck.State.Value, truck.CurrentTotaloil));
        truck = await GetAsync(offline, project);
        Assert.Equal((30000d, "120.5,30.5", "Offline"), (truck.Speed, truck.CurrentPosition, truck.State.Value));
        await app.InDbAsync(async db =>
        {
            var area = await db.Set<WorkArea>().SingleAsync(a => a.ProjectId == project);
            var log = await db.Set<TruckLog>().SingleAsync(l => l.TruckId == inside);
            Assert.Equal((area.Id, project), (log.AreaId, log.ProjectId));
            Assert.False(await db.Set<TruckLog>().AnyAsync(l => l.TruckId == offline));
        });
    }

    [Fact]
    public async Task MileageOfYesterdayFromTheReports()
    {
        var project = app.NewProject();
        var id = await app.SetTruckAsync(project, "mileage");
        var gpsNo = app.Gps(project, "mileage");
        var yesterday = DateTime.Today.AddDays(-1);
        // This report, from an hour before yesterday, and the one a minute into today fall outside
        // the BeginDate..EndDate window and add no distance.
        await app.ReportAsync(gpsNo, 120, 29.99, 0, yesterday.AddHours(-1));
        await app.ReportAsync(gpsNo, 120, 30, 0, yesterday.AddHours(8));
        await app.ReportAsync(gpsNo, 120, 30.01, 0, yesterday.AddHours(9));
        // Setting acc to false at 10:00 ends the ignition time. The 10:00 to 11:00 step still
        // counts toward distance, which makes three steps, and the 11:00 report is the last in the
        // window, so it adds no time.
        await app.ReportAsync(gpsNo, 120, 30.02, 0, yesterday.AddHours(10), acc: false);
        await app.ReportAsync(gpsNo, 120, 30.03, 0, yesterday.AddHours(11));
        await app.ReportAsync(gpsNo, 120, 31, 0, DateTime.Today.AddMinutes(1));

        var items = await app.PostAsync<List<AnalyzeMileageDetailResponse>>("DumpTruck/QueryMileageDetail", null, project);
        var item = Assert.Single(items, i => i.Id == id);
        Assert.Equal((gpsNo, yesterday, DateTime.Today), (item.GpsNo, item.BeginDate, item.EndDate));
        Assert.True((await app.PostAsync("DumpTruck/AnalyzeMileageDetail", item, project)).IsSuccessStatusCode);

        // Three steps of 0.01° latitude (1111.95 m each); the ignition is on from 8:00 to 10:00.
        var truck = await GetAsync(id, project);
        // The distance is 3 × 1111.95 = 3335.85 m, stored as 3336, and 2 h of ignition is
        // 7,200,000 ms.
        Assert.Equal((3336, 2 * 3600 * 1000), (truck.Totaldistance, truck.Totalacc));
    }

    [Fact]
    public async Task ForwardedRecordUpdatesItsTruckAndUnknownDevicesAnswerFalse()
    {
        var project = app.NewProject();
        var id = await app.SetTruckAsync(project, "forward");
        var record = new ForwardMessageRequest { Deviceid = app.Gps(project, "forward"), Callon = 121.5, Callat = 31.5, Speed = 36000, Totaloil = 80.04, Updatetime = DateTimeOffset.Now.ToUnixTimeMilliseconds() };

        // The position is written "lon,lat" whatever the server's culture.
        CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
        try
        {
            // de-DE writes 121.5 as 121,5, so under this culture a culture-dependent format would
            // garble the comma-separated position.
            Assert.True(await app.PostAsync<bool>("DumpTruck/Receive51GpsForward", record, project));
        }
        finally
        {
            // Setting the culture back to null makes later tests run in the process default
            // culture again.
            CultureInfo.DefaultThreadCurrentCulture = null;
        }
        var truck = await GetAsync(id, project);
        // A speed of 36000 reads as Moving, and 80.04 of oil is expected back to one decimal
        // place, as 80.0.
        Assert.Equal((36000d, "121.5,31.5", "Moving", 80.0m), (truck.Speed, truck.CurrentPosition, truck.State.Value, truck.CurrentTotaloil));

        record.Deviceid = app.Gps(project, "unknown");
        // A device id that no truck has gets false instead of an error.
        Assert.False(await app.PostAsync<bool>("DumpTruck/Receive51GpsForward", record, project));

        // A record without a device id leaves the trucks that have none alone.
        await app.InDbAsync(db =>
        {
            // One truck with a null GpsNo and one with an empty GpsNo give a missing device id
            // something it could wrongly match.
            db.AddRange(new DumpTruck { Number = $"{project}-null", ProjectId = project }, new DumpTruck { Number = $"{project}-blank", GpsNo = "", ProjectId = project });
            return db.SaveChangesAsync();
        });
        foreach (var none in new[] { null, "" })
        {
            record.Deviceid = none;
            Assert.False(await app.PostAsync<bool>("DumpTruck/Receive51GpsForward", record, project));
        }
    }

    [Fact]
    public async Task SetMessageKeepsItsOwnerProjectAndUser()
    {
        var project = app.NewProject();
        app.CreateClient();
        // The message carries its own owner, project and user, and these must end up as OwnerId,
        // ProjectId and CreateBy with no HTTP request to supply them.
        await app.Services.GetRequiredService<ICapPublisher>().PublishAsync("earthwork.dumptruck.set",
            new ReceiveDumpTruckRequest { Number = app.Gps(project, "message"), GpsNo = app.Gps(project, "message"), OwnerId = 3, ProjectId = project, UserId = 9 });

        DumpTruck truck = null;
        // The subscriber handles the message in the background, so the row is polled for up to 100
        // × 200 ms, which is 20 seconds.
        for (var i = 0; i < 100 && truck == null; i++)
        {
            await Task.Delay(200);
            await app.InDbAsync(async db => truck = await db.Set<DumpTruck>().SingleOrDefaultAsync(t => t.Number == app.Gps(project, "message")));
        }
        Assert.NotNull(truck);
        Assert.Equal((3L, project, 9L), (truck.OwnerId, truck.ProjectId, truck.CreateBy));
    }

    /// <summary>
    /// A page size of 1000 is taken so that one call covers all trucks of the test's single
    /// project.
    /// </summary>
    private async Task<IEnumerable<DumpTruckItemResponse>> PageAsync(long project)
        => (await app.PostAsync<PagedList<DumpTruckItemResponse>>("DumpTruck/Page", new PageDumpTruckRequest { PageSize = 1000 }, project)).Items;

    private async Task<DumpTruckItemResponse> GetAsync(long id, long project) => (await PageAsync(project)).Single(t => t.Id == id);
}
