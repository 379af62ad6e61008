/*
 * Integration tests that drive the earthwork service over HTTP through the shared app fixture,
 * each test working in a new project. They check that work areas save and read back with their
 * fences and categories, and that overlapping or empty fences are refused. They also check that
 * disabled or deleted areas drop out of fence matching, that truck positions become one log per
 * stay in an area, and that a published message stores an area. The helpers build small square
 * fences, so the geometry of each case can be read from its corner coordinates.
 */
using System.Net;

using DotNetCore.CAP;

using Mapster;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

using NetTopologySuite.Geometries;

using RenneVik.Core;
using RenneVik.Request;
using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using WorkAreaCategory = RenneVik.Enums.WorkAreaCategory;

namespace RenneVik.Earthwork.Tests;

[Collection("app")]
public class WorkAreaTests(AppFixture app)
{
    /// <summary>
    /// Fixed base time. Tests write positions at minute offsets from it, so expected InTime and
    /// OutTime values compare exactly.
    /// </summary>
    private static readonly DateTime T0 = new(2025, 3, 1, 8, 0, 0);

    /// <summary>
    /// A square fence of 0.01 degrees with its corner at (x, y), at height 8 with measure 2.
    /// </summary>
    private static CoordinatePoint[] Square(double x, double y)
        => [P(x, y), P(x + 0.01, y), P(x + 0.01, y + 0.01), P(x, y + 0.01)];

    /// <summary>
    /// Z and M are set to fixed non-zero values so the read-back check compares all four ordinates,
    /// not just X and Y.
    /// </summary>
    private static CoordinatePoint P(double x, double y) => new() { X = x, Y = y, Z = 8, M = 2 };

    /// <summary>
    /// The center is the square's midpoint: Area("A", 120, 30) spans 120–120.01 by 30–30.01, with
    /// its center at (120.005, 30.005).
    /// </summary>
    internal static WorkAreaCategoryRequest Area(string name, double x, double y, params WorkAreaCategory[] kinds)
        => new() { Name = name, FenceAreaItems = Square(x, y), CenterCoordinate = P(x + 0.005, y + 0.005), Categorys = kinds };

    /// <summary>
    /// Projects points to tuples, so Assert.Equal compares values rather than CoordinatePoint
    /// instances.
    /// </summary>
    private static IEnumerable<(double, double, double, double)> Ordinates(IEnumerable<CoordinatePoint> points)
        => points.Select(p => (p.X, p.Y, p.Z, p.M));

    private Task<bool> SetAsync(WorkAreaCategoryRequest area, long project)
        => app.PostAsync<bool>("WorkArea/SetWorkArea", area, project);

    private Task<WorkAreaCategoryCorrelationResponse[]> GetItemsAsync(long project)
        => app.PostAsync<WorkAreaCategoryCorrelationResponse[]>("WorkArea/GetItems", null, project);

    /// <summary>
    /// Takes no project; the server finds the truck by its GPS key alone.
    /// </summary>
    private Task<bool> WriteAsync(string gpsNo, double x, double y, DateTime time)
        => app.PostAsync<bool>("TruckLog/Write", new SetTruckPositionRequest { TruckKey = gpsNo, Location = new Point(x, y), Time = time });

    [Fact]
    public async Task WorkAreaWithCategoriesReadsBackAndCategoriesAreReplaced()
    {
        var project = app.NewProject();
        var area = Area("Pit", 120, 30, WorkAreaCategory.取土, WorkAreaCategory.弃土);
        Assert.True(await SetAsync(area, project));

        var item = Assert.Single(await GetItemsAsync(project));
        Assert.Equal([WorkAreaCategory.取土, WorkAreaCategory.弃土], item.Categorys);
        // The stored ring comes back closed, with the first corner repeated, so four corners read
        // back as five points.
        Assert.Equal(Ordinates(area.FenceAreaItems.Append(area.FenceAreaItems.First())), Ordinates(item.FenceAreaItems));
        Assert.Equal(Ordinates([area.CenterCoordinate]), Ordinates([item.CenterCoordinate]));

        // Posting only one category leaves only that one, which shows SetCategorys replaces the
        // list rather than adding to it.
        Assert.True(await app.PostAsync<bool>($"WorkAreaCategory/SetCategorys?wAId={item.Id}", new[] { WorkAreaCategory.填土 }, project));
        Assert.Equal([WorkAreaCategory.填土], Assert.Single(await GetItemsAsync(project)).Categorys);
    }

    [Fact]
    public async Task OverlappingOrEmptyFenceIsRefused()
    {
        var project = app.NewProject();
        Assert.True(await SetAsync(Area("North", 120, 30), project));
        var north = Assert.Single(await GetItemsAsync(project));

        // South's corner (120.005, 30.005) lies inside North's square, so the save is refused and
        // the error text names North.
        var overlap = await app.PostAsync("WorkArea/SetWorkArea", Area("South", 120.005, 30.005), project);
        Assert.Equal(HttpStatusCode.BadRequest, overlap.StatusCode);
        Assert.Contains("North", await overlap.Content.ReadAsStringAsync());
        var empty = Area("Empty", 121, 31);
        empty.FenceAreaItems = [];
        Assert.Equal(HttpStatusCode.BadRequest, (await app.PostAsync("WorkArea/SetWorkArea", empty, project)).StatusCode);
        var triangle = Area("Triangle", 122, 32);
        // Three points still form a valid fence, so a triangle is accepted.
        triangle.FenceAreaItems = triangle.FenceAreaItems.Take(3);
        Assert.True(await SetAsync(triangle, project));

        // Same Id as North, so this is an update. Its new square overlaps North's old one, yet it
        // is accepted, because an area's own previous fence does not count as an overlap.
        var moved = Area("North", 120.005, 30.005);
        moved.Id = north.Id;
        Assert.True(await SetAsync(moved, project));

        // A refused Sync leaves no fence of its items in the cache.
        var sync = await app.PostAsync("WorkArea/Sync", new SyncRequest<SetWorkAreaRequest> { Items = [Area("X", 121, 31).Adapt<SetWorkAreaRequest>(), Area("Y", 121.005, 31.005).Adapt<SetWorkAreaRequest>()] }, project);
        // Y's corner (121.005, 31.005) lies inside X, so the batch overlaps itself and is refused.
        Assert.Equal(HttpStatusCode.BadRequest, sync.StatusCode);
        await app.SetTruckAsync(project, "sync");
        // This point lies inside where X would have been. An empty log result shows that no part
        // of the batch was kept.
        var position = new SetTruckPositionRequest { TruckKey = app.Gps(project, "sync"), Location = new Point(121.002, 31.002), Time = T0 };
        Assert.Empty(await app.PostAsync<TruckLogResponse[]>("GeoFence/GetTruckLog", position, project));
    }

    [Fact]
    public async Task DisabledOrDeletedAreasLeaveEffectiveItemsAndFence()
    {
        var project = app.NewProject();
        // Derived from the project id, so each test run has its own GPS key.
        var gpsNo = $"G{project}";
        await app.InDbAsync(db =>
        {
            db.Add(new DumpTruck { Number = $"T{project}", GpsNo = gpsNo, ProjectId = project });
            return db.SaveChangesAsync();
        });
        Assert.True(await SetAsync(Area("A", 120, 30), project));
        Assert.True(await SetAsync(Area("B", 120.1, 30), project));
        var ids = (await GetItemsAsync(project)).ToDictionary(i => i.Name, i => i.Id);
        // This position in A is written while A is still active, so it opens a log.
        Assert.True(await WriteAsync(gpsNo, 120.005, 30.005, T0));

        Assert.True(await app.PostAsync<bool>("WorkArea/SetDisabled", new KeyValuePair<long, bool>(ids["A"], true), project));
        Assert.True(await app.PostAsync<bool>($"WorkArea/SetDelete?id={ids["B"]}", null, project));
        var effective = (await app.PostAsync<ValueText<long>[]>("WorkArea/GetEffectiveItems", null, project)).Select(i => i.Value);
        Assert.DoesNotContain(ids["A"], effective);
        Assert.DoesNotContain(ids["B"], effective);
        // These later positions fall inside the disabled A and the deleted B.
        Assert.True(await WriteAsync(gpsNo, 120.005, 30.005, T0.AddMinutes(1)));
        Assert.True(await WriteAsync(gpsNo, 120.105, 30.005, T0.AddMinutes(2)));

        await app.InDbAsync(async db =>
        {
            var log = await db.Set<TruckLog>().SingleAsync(l => l.ProjectId == project);
            // Only the log from the first write exists, and its OutTime is still T0. The writes
            // inside the disabled and deleted areas neither extended it nor opened a new log.
            Assert.Equal((ids["A"], T0), (log.AreaId, log.OutTime));
        });
    }

    [Fact]
    public async Task PositionsInAreasMakeOneLogPerStay()
    {
        var project = app.NewProject();
        var gpsNo = $"G{project}";
        long truckId = 0, a = 0, b = 0;
        await app.InDbAsync(async db =>
        {
            var truck = new DumpTruck { Number = $"T{project}", GpsNo = gpsNo, OwnerId = 1, ProjectId = project };
            // Areas are inserted straight into the database, bypassing SetWorkArea and its checks.
            var areaA = new WorkArea { Name = "A", FenceArea = Square(120, 30).ToGeoPolygon(), ProjectId = project };
            var areaB = new WorkArea { Name = "B", FenceArea = Square(120.1, 30).ToGeoPolygon(), ProjectId = project };
            db.AddRange(truck, areaA, areaB);
            await db.SaveChangesAsync();
            (truckId, a, b) = (truck.Id, areaA.Id, areaB.Id);
        });

        Assert.True(await WriteAsync(gpsNo, 120.005, 30.005, T0));
        Assert.True(await WriteAsync(gpsNo, 120.006, 30.005, T0.AddMinutes(1)));
        // An earlier time arriving after later ones moves the stay's InTime back to T0-1 instead
        // of opening a new log.
        Assert.True(await WriteAsync(gpsNo, 120.004, 30.005, T0.AddMinutes(-1))); // reaches the log late
        Assert.True(await WriteAsync(gpsNo, 120.105, 30.005, T0.AddMinutes(2)));
        // (121, 31) is outside both squares, so it adds no log.
        Assert.True(await WriteAsync(gpsNo, 121, 31, T0.AddMinutes(3)));
        // An unknown GPS key makes Write return false.
        Assert.False(await WriteAsync($"X{project}", 120.005, 30.005, T0));

        await app.InDbAsync(async db =>
        {
            var logs = await db.Set<TruckLog>().Where(l => l.TruckId == truckId).OrderBy(l => l.Id).ToListAsync();
            // A spans T0-1 to T0+1. B has a single position, so its InTime and OutTime are both
            // T0+2.
            Assert.Equal([(a, T0.AddMinutes(-1), T0.AddMinutes(1)), (b, T0.AddMinutes(2), T0.AddMinutes(2))], logs.Select(l => (l.AreaId, l.InTime, l.OutTime)));
            Assert.All(logs, l => Assert.True(l.IsValid && l.ProjectId == project && l.OwnerId == 1));
        });
    }

    [Fact]
    public async Task SetMessageStoresItsArea()
    {
        var project = app.NewProject();
        var area = Area("Bus", 120, 30).Adapt<SetWorkAreaRequest>();
        // The message does not go through the project-scoped HTTP call, so the project id travels
        // inside the payload.
        area.ProjectId = project;
        await app.Services.GetRequiredService<ICapPublisher>().PublishAsync("earthwork.workarea.set", area);

        // Handling is asynchronous, so the test polls for up to about ten seconds (100 tries of
        // 100 ms) until the area appears.
        for (var i = 0; i < 100 && (await GetItemsAsync(project)).Length == 0; i++)
        {
            await Task.Delay(100);
        }
        Assert.Equal("Bus", Assert.Single(await GetItemsAsync(project)).Name);
    }
}
