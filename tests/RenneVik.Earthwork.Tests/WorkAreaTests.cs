using Microsoft.EntityFrameworkCore;

using NetTopologySuite.Geometries;

using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Request;

namespace RenneVik.Earthwork.Tests;

[Collection("app")]
public class WorkAreaTests(AppFixture app)
{
    private static readonly DateTime T0 = new(2025, 3, 1, 8, 0, 0);

    /// <summary>
    /// A square fence of 0.01 degrees with its corner at (x, y).
    /// </summary>
    private static CoordinatePoint[] Square(double x, double y)
        => [new() { X = x, Y = y }, new() { X = x + 0.01, Y = y }, new() { X = x + 0.01, Y = y + 0.01 }, new() { X = x, Y = y + 0.01 }];

    private Task<bool> WriteAsync(string gpsNo, double x, double y, DateTime time)
        => app.PostAsync<bool>("TruckLog/Write", new SetTruckPositionRequest { TruckKey = gpsNo, Location = new Point(x, y), Time = time });

    [Fact]
    public async Task PositionsInAreasMakeOneLogPerStay()
    {
        var project = app.NewProject();
        var gpsNo = $"G{project}";
        long truckId = 0, a = 0, b = 0;
        await app.InDbAsync(async db =>
        {
            var truck = new DumpTruck { Number = $"T{project}", GpsNo = gpsNo, OwnerId = 1, ProjectId = project };
            var areaA = new WorkArea { Name = "A", FenceArea = Square(120, 30).ToGeoPolygon(), ProjectId = project };
            var areaB = new WorkArea { Name = "B", FenceArea = Square(120.1, 30).ToGeoPolygon(), ProjectId = project };
            db.AddRange(truck, areaA, areaB);
            await db.SaveChangesAsync();
            (truckId, a, b) = (truck.Id, areaA.Id, areaB.Id);
        });

        Assert.True(await WriteAsync(gpsNo, 120.005, 30.005, T0));
        Assert.True(await WriteAsync(gpsNo, 120.006, 30.005, T0.AddMinutes(1)));
        Assert.True(await WriteAsync(gpsNo, 120.105, 30.005, T0.AddMinutes(2)));
        Assert.True(await WriteAsync(gpsNo, 121, 31, T0.AddMinutes(3)));
        Assert.False(await WriteAsync($"X{project}", 120.005, 30.005, T0));

        await app.InDbAsync(async db =>
        {
            var logs = await db.Set<TruckLog>().Where(l => l.TruckId == truckId).OrderBy(l => l.Id).ToListAsync();
            Assert.Equal([(a, T0, T0.AddMinutes(1)), (b, T0.AddMinutes(2), T0.AddMinutes(2))], logs.Select(l => (l.AreaId, l.InTime, l.OutTime)));
            Assert.All(logs, l => Assert.True(l.IsValid && l.ProjectId == project && l.OwnerId == 1));
        });
    }
}
