// Calls a running back end through the remote clients: sets two dump trucks, pages them and prints
// the page. The back end's URL is the first argument (default http://127.0.0.1:5080).
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

using RenneVik.Client;
using RenneVik.Earthwork.Client;
using RenneVik.Earthwork.Request;

var baseUrl = args.FirstOrDefault() ?? "http://127.0.0.1:5080";
var configuration = new ConfigurationBuilder()
    .AddInMemoryCollection(new Dictionary<string, string> { ["Earthwork:BaseUrl"] = baseUrl })
    .Build();
using var services = new ServiceCollection().AddEarthworkClients(configuration).BuildServiceProvider();
var trucks = services.GetRequiredService<IDumpTruckClient>();

var suffix = DateTime.Now.ToString("HHmmss");
foreach (var (number, capacity) in new[] { ($"EX-{suffix}-1", 18m), ($"EX-{suffix}-2", 25m) })
{
    var saved = await trucks.SetAsync(new SetDumpTruckRequest { Number = number, CargoCapacity = capacity, AssetNo = "example" });
    Console.WriteLine($"set {number}: {saved}");
}

var page = await trucks.PageAsync(new PageDumpTruckRequest { PageIndex = 1, PageSize = 2 });
Console.WriteLine($"page {page.PageIndex}, {page.Items.Count()} of {page.TotalCount} trucks:");
foreach (var truck in page.Items)
{
    Console.WriteLine($"  #{truck.Id} {truck.Number}, {truck.CargoCapacity} m3, created {truck.CreateTime:yyyy-MM-dd HH:mm:ss}");
}
