/*
 * Tests in three groups: TableNames conversions and equality, polygon building with ToGeoPolygon,
 * and start-up of the whole program. The first two need no host. StartTests join the "app"
 * collection and share one AppFixture host and database with every other test in it.
 */
using DotNetCore.CAP;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace RenneVik.Earthwork.Tests;

public class TableNamesTests
{
    [Fact]
    public void NamesCompareWithoutCaseAndMapToSharedInstances()
    {
        // Converting a known name from a string, in any case, yields the shared static instance,
        // which is why Assert.Same holds.
        TableNames lower = "dumptruck";
        Assert.Same(TableNames.DumpTruck, lower);
        Assert.True(new TableNames("workarea") == TableNames.WorkArea);
        // Hash codes must agree across case, as equality does, or dictionaries keyed by TableNames
        // would miss entries.
        Assert.Equal(TableNames.WorkArea.GetHashCode(), new TableNames("WORKAREA").GetHashCode());
        Assert.False(TableNames.WorkArea != new TableNames("WorkArea"));
    }

    [Fact]
    public void NullAndBlankConvert()
    {
        // A blank string converts to null rather than to an instance. Converting that null back to
        // a string gives string.Empty.
        TableNames none = " ";
        Assert.Null(none);
        Assert.True(none == null);
        Assert.False(none != null);
        // Comparing null with a name gives false instead of throwing.
        Assert.False(none == TableNames.DumpTruck);
        string text = none;
        Assert.Equal(string.Empty, text);
    }

    [Fact]
    public void UnknownNamesAreNewInstancesThatEqualByName()
    {
        // An unknown name gives a new instance on each conversion. It equals others
        // case-insensitively and keeps its own spelling. The constructor refuses an empty name
        // with ArgumentNullException.
        TableNames unknown = "Other";
        Assert.NotSame(unknown, new TableNames("other"));
        Assert.Equal(unknown, new TableNames("OTHER"));
        Assert.Equal("Other", (string)unknown);
        Assert.Throws<ArgumentNullException>(() => new TableNames(""));
    }
}

public class GeometryTests
{
    private static CoordinatePoint P(double x, double y) => new() { X = x, Y = y };

    [Fact]
    public void OpenRingIsClosedAndClosedRingKept()
    {
        // The open three-point ring gets its first point appended, giving 4. The already closed
        // ring stays at 4, not 5.
        Assert.Equal(4, new[] { P(0, 0), P(1, 0), P(1, 1) }.ToGeoPolygon().Shell.NumPoints);
        Assert.Equal(4, new[] { P(0, 0), P(1, 0), P(1, 1), P(0, 0) }.ToGeoPolygon().Shell.NumPoints);
        Assert.Equal(4326, new[] { P(0, 0), P(1, 0), P(1, 1) }.ToGeoPolygon().SRID);
    }

    [Fact]
    public void TooFewOrNoPointsAreRefused()
    {
        // Two points raise ArgumentException, while both an empty array and null raise
        // ArgumentNullException.
        Assert.Throws<ArgumentException>(() => new[] { P(0, 0), P(1, 0) }.ToGeoPolygon());
        Assert.Throws<ArgumentNullException>(() => Array.Empty<CoordinatePoint>().ToGeoPolygon());
        Assert.Throws<ArgumentNullException>(() => ((CoordinatePoint[])null).ToGeoPolygon());
    }
}

[Collection("app")]
public class StartTests(AppFixture app)
{
    [Fact]
    public async Task ProgramStartsWithSchemaAndCap()
    {
        // CreateClient starts the host, and the table check that follows depends on start-up
        // having created the schema.
        app.CreateClient();
        await app.InDbAsync(async db =>
        {
            // The column is aliased "Value" because EF Core's SqlQueryRaw of a scalar type reads
            // that column name. Assert.Subset allows extra tables.
            var tables = await db.Database.SqlQueryRaw<string>("SELECT table_name AS \"Value\" FROM information_schema.tables WHERE table_schema = 'public'").ToListAsync();
            Assert.Subset(tables.ToHashSet(), new HashSet<string> { "DumpTruck", "HaulingLog", "TruckLog", "VehicleTrackLog", "WorkArea", "WorkAreaCategory", "WorkAreaStats" });
        });
        Assert.True(app.Services.GetRequiredService<IBootstrapper>().IsStarted);
    }

    [Fact]
    public async Task MissingRequiredValueAnswers400AndImagePathsAreWrittenAbsolute()
    {
        // No project id is sent, so ProjectId is 0. The body lacks the name, so validation answers
        // 400 with that message.
        var response = await app.PostAsync("WorkArea/SetWorkArea", new { fenceAreaItems = Array.Empty<object>(), centerCoordinate = new { x = 1 } });
        Assert.Equal(System.Net.HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains("工作区域名称不能为空", await response.Content.ReadAsStringAsync());

        var project = app.NewProject();
        Assert.True(await app.PostAsync<bool>("DumpTruck/Set", new { number = $"IMG-{project}", photo = "trucks/1.png" }, project));
        var page = await app.PostAsync<System.Text.Json.JsonElement>("DumpTruck/Page", new { pageIndex = 1, pageSize = 1 }, project);
        // The stored relative photo path comes back as an absolute URL under /images/.
        Assert.Equal("http://127.0.0.1:5080/images/trucks/1.png", page.GetProperty("items")[0].GetProperty("photo").GetString());
    }
}
