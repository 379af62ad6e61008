/*
 * Resolves the typed truck and work-area clients from a scope of the fixture's services and runs
 * them against the program's own services. Trucks are set, paged and looked up by a missing id; a
 * work area is set, found by its name, given an out id, synced and read back.
 */
using Microsoft.Extensions.DependencyInjection;

using RenneVik.Core;
using RenneVik.Earthwork.Client;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Tests;

[Collection("app")]
public class ClientTests(AppFixture app)
{
    private static CoordinatePoint P(double x, double y) => new() { X = x, Y = y };

    [Fact]
    public async Task ClientsFromTheProgramReachItsServices()
    {
        using var scope = app.Services.CreateScope();
        var trucks = scope.ServiceProvider.GetRequiredService<IDumpTruckClient>();
        var areas = scope.ServiceProvider.GetRequiredService<IWorkAreaClient>();

        Assert.True(await trucks.SetAsync(new SetDumpTruckRequest { Number = "CL-801", CargoCapacity = 18 }));
        Assert.True(await trucks.SetAsync(new SetDumpTruckRequest { Number = "CL-802", CargoCapacity = 25 }));
        var page = await trucks.PageAsync(new PageDumpTruckRequest { PageSize = 2 });
        Assert.IsType<PagedList<DumpTruckItemResponse>>(page);
        // With a page size of 2, the page holds exactly the two trucks just set, with the later
        // one first.
        Assert.Equal(["CL-802", "CL-801"], page.Items.Select(t => t.Number));
        Assert.Equal(25, page.Items.First().CargoCapacity);
        // No row has the id long.MaxValue, so the client must yield null rather than throw.
        Assert.Null(await trucks.GetAsync(new KeyDumpTruckRequest { Id = long.MaxValue }));

        var project = app.NewProject();
        var name = $"CL-area-{project}";
        var fence = new[] { P(120.1, 30.1), P(120.2, 30.1), P(120.2, 30.2), P(120.1, 30.2) };
        Assert.True(await areas.SetAsync(new SetWorkAreaRequest { Name = name, ProjectId = project, FenceAreaItems = fence, CenterCoordinate = P(120.15, 30.15) }));
        var id = (await areas.GetListAsync(new ListWorkAreaRequest())).Single(a => a.Name == name).Id;
        Assert.True(await areas.UpdateOutIdAsync(new KeyValue<long, int> { Key = id, Value = 8 }));
        Assert.True(await areas.SyncGeoFenceAsync(id));
        var area = await areas.GetAsync(new KeyWorkAreaRequest { Id = id });
        Assert.Equal(8, area.OutId);
        // The four fence corners come back as a closed ring, because NetTopologySuite repeats the
        // first point at the end, which gives 5 points.
        Assert.Equal(5, area.FenceArea.Shell.NumPoints);
    }
}
