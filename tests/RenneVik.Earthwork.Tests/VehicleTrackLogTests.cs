/*
 * Reports positions for a new truck's GPS number at fixed shares of today, then fetches the
 * truck's window from the track-log endpoints and analyses it. Tests check the stored points, the
 * window that follows, the truck log of a point inside a work area, and that the CAP analyse
 * message carries on to the hauls. The windows come back as one list over all trucks and are
 * picked out by truck id.
 */
using DotNetCore.CAP;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

using static RenneVik.Enums.WorkAreaCategory;

namespace RenneVik.Earthwork.Tests;

/// <summary>
/// Vehicle tracks fetched from the GPS51 stand-in, one window per truck, each beginning where the
/// last ended. Points reported today, at a share of the time since midnight.
/// </summary>
[Collection("app")]
public class VehicleTrackLogTests(AppFixture app)
{
    /// <summary>
    /// Scales the time since midnight: at 10:00, a share of 0.3 gives 03:00, so the point is both
    /// today and already past.
    /// </summary>
    private static DateTime Today(double share) => DateTime.Today + (DateTime.Now - DateTime.Today) * share;

    /// <summary>
    /// Converts local time to Unix milliseconds, the unit in which UpdateTime is compared.
    /// </summary>
    private static long Ms(DateTime time) => new DateTimeOffset(time).ToUnixTimeMilliseconds();

    private async Task<AnalyzeVehicleTrackLogResponse> WindowAsync(long truckId)
        => (await app.PostAsync<List<AnalyzeVehicleTrackLogResponse>>("VehicleTrackLog/GetVehicleTrackLog")).Single(w => w.Id == truckId);

    private async Task<string> AnalyzeAsync(AnalyzeVehicleTrackLogResponse window)
    {
        var response = await app.PostAsync("VehicleTrackLog/AnalyzeVehicleTrackLog", window);
        Assert.True(response.IsSuccessStatusCode);
        // The body is returned so a test can check which device the analysis answers for.
        return await response.Content.ReadAsStringAsync();
    }

    private async Task<List<VehicleTrackLogItemResponse>> PointsAsync(string gpsNo)
        => (await app.PostAsync<List<VehicleTrackLogItemResponse>>("VehicleTrackLog/GetList", new ListVehicleTrackLogRequest()))
            .Where(p => p.DeviceId == gpsNo).OrderBy(p => p.UpdateTime).ToList();

    [Fact]
    public async Task ReportedPositionsAreStoredOnceAndTheNextWindowBeginsWhereTheLastEnded()
    {
        var project = app.NewProject();
        var id = await app.SetTruckAsync(project, "track");
        var gpsNo = app.Gps(project, "track");
        var (early, late) = (Today(0.3), Today(0.6));
        // The later point is reported first, and one point comes from a minute before midnight,
        // which the window starting today must leave out.
        await app.ReportAsync(gpsNo, 121.2, 31.2, 2000, late);
        await app.ReportAsync(gpsNo, 121.1, 31.1, 1000, early);
        await app.ReportAsync(gpsNo, 121, 31, 0, DateTime.Today.AddMinutes(-1));

        var window = await WindowAsync(id);
        Assert.Equal((gpsNo, DateTime.Today), (window.DeviceId, window.BeginDate));
        Assert.Equal(gpsNo, await AnalyzeAsync(window));
        // Analysing the same window twice must not store its points twice.
        Assert.Equal(gpsNo, await AnalyzeAsync(window));

        var points = await PointsAsync(gpsNo);
        // Once sorted by time, only the two points from today remain, each stored once.
        Assert.Equal([Ms(early), Ms(late)], points.Select(p => p.UpdateTime));
        Assert.Equal((121.2, 31.2, 2000d), (points[1].Callon, points[1].Callat, points[1].Speed));
        var next = await WindowAsync(id);
        // The next window starts exactly where the analysed one ended and reaches further.
        Assert.Equal(window.EndDate, next.BeginDate);
        Assert.True(next.EndDate > window.EndDate);
    }

    [Fact]
    public async Task APointInsideAWorkAreaLeavesATruckLog()
    {
        var project = app.NewProject();
        var id = await app.SetTruckAsync(project, "pit");
        Assert.True(await app.PostAsync<bool>("WorkArea/SetWorkArea", WorkAreaTests.Area($"{project}-pit", 121, 31, 取土), project));
        var time = Today(0.5);
        // The first point lies away from the area, and the second lies inside it, near 121,31.
        await app.ReportAsync(app.Gps(project, "pit"), 121.5, 31.5, 0, Today(0.4));
        await app.ReportAsync(app.Gps(project, "pit"), 121.005, 31.005, 0, time);

        await AnalyzeAsync(await WindowAsync(id));

        await app.InDbAsync(async db =>
        {
            var area = await db.Set<WorkArea>().SingleAsync(a => a.ProjectId == project);
            var log = await db.Set<TruckLog>().SingleAsync(l => l.TruckId == id);
            // With a single point inside, the log's InTime and OutTime are both that point's time.
            // They are compared as Unix milliseconds, so ticks below a millisecond don't matter.
            Assert.Equal((area.Id, Ms(time), Ms(time)), (log.AreaId, Ms(log.InTime), Ms(log.OutTime)));
        });
    }

    [Fact]
    public async Task AnalyzeMessageTakesTheTrackOnToTheHauls()
    {
        var project = app.NewProject();
        var id = await app.SetTruckAsync(project, "haul");
        Assert.True(await app.PostAsync<bool>("WorkArea/SetWorkArea", WorkAreaTests.Area($"{project}-pit", 121, 31, 取土), project));
        Assert.True(await app.PostAsync<bool>("WorkArea/SetWorkArea", WorkAreaTests.Area($"{project}-fill", 121.1, 31, 填土), project));
        await app.ReportAsync(app.Gps(project, "haul"), 121.005, 31.005, 0, Today(0.2));
        // One point falls in the 取土 area and a later one in the 填土 area, which together make a
        // haul.
        await app.ReportAsync(app.Gps(project, "haul"), 121.105, 31.005, 0, Today(0.4));

        await app.Services.GetRequiredService<ICapPublisher>().PublishAsync("earthwork.vehicletracklog.analyze", await WindowAsync(id));

        HaulingLog haul = null;
        // The message is handled in the background, so the haul is polled for up to 20 seconds.
        for (var i = 0; i < 100 && haul == null; i++)
        {
            await Task.Delay(200);
            await app.InDbAsync(async db => haul = await db.Set<HaulingLog>().SingleOrDefaultAsync(h => h.TruckId == id));
        }
        Assert.NotNull(haul);
    }
}
