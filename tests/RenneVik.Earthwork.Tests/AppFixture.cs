using System.Net.Http.Json;
using System.Text.Json;

using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

using RenneVik.Client;
using RenneVik.Core;
using RenneVik.Earthwork.Request;

namespace RenneVik.Earthwork.Tests;

/// <summary>
/// The program as it starts, on the test database that scripts/test.sh made empty. One host for
/// all tests; each test keeps to its own project id.
/// </summary>
public class AppFixture : WebApplicationFactory<Program>
{
    public static readonly JsonSerializerOptions Json = CreateJson();

    private static readonly HttpClient Gps51 = new();

    private static long _project = 1000;

    private readonly string _run = Guid.NewGuid().ToString("N")[..8];

    public long NewProject() => Interlocked.Increment(ref _project);

    /// <summary>
    /// The program's remote clients call this in-memory server; the scheduler publishes nothing.
    /// </summary>
    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        Array.ForEach(Scheduler.Topics, topic => builder.UseSetting($"Scheduler:{topic}", ""));
        builder.ConfigureServices(s => s.AddHttpClient(ClientRegistration.HttpClientName).ConfigurePrimaryHttpMessageHandler(() => Server.CreateHandler()));
    }

    /// <summary>
    /// POST to /api/earthwork/{route} as a user of the project.
    /// </summary>
    public Task<HttpResponseMessage> PostAsync(string route, object body = null, long projectId = 0)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, $"/api/earthwork/{route}")
        {
            Content = JsonContent.Create(body, body?.GetType() ?? typeof(object), options: Json),
        };
        request.Headers.Add("OwnerId", "1");
        request.Headers.Add("ProjectId", projectId.ToString());
        request.Headers.Add("UserId", "7");
        return CreateClient().SendAsync(request);
    }

    public async Task<T> PostAsync<T>(string route, object body = null, long projectId = 0)
    {
        var response = await PostAsync(route, body, projectId);
        Assert.True(response.IsSuccessStatusCode, $"{route}: {(int)response.StatusCode} {await response.Content.ReadAsStringAsync()}");
        return response.Content.Headers.ContentLength == 0 ? default : await response.Content.ReadFromJsonAsync<T>(Json);
    }

    /// <summary>
    /// A truck number and GpsNo (the same) of the project, with a run id, as the GPS51 stand-in may
    /// outlive one test run.
    /// </summary>
    public string Gps(long project, string name) => $"{_run}-{project}-{name}";

    /// <summary>
    /// A truck of the project numbered Gps(project, name); its id.
    /// </summary>
    public async Task<long> SetTruckAsync(long project, string name)
    {
        Assert.True(await PostAsync<bool>("DumpTruck/Set", new SetDumpTruckRequest { Number = Gps(project, name), GpsNo = Gps(project, name), CargoCapacity = 12 }, project));
        return (await PostAsync<List<ValueText<long>>>("DumpTruck/GetEffectiveItems", null, project)).Single(t => t.Text == Gps(project, name)).Value;
    }

    /// <summary>
    /// A device reports one position to the GPS51 stand-in; oil 12.34 litres.
    /// </summary>
    public async Task ReportAsync(string gpsNo, double lon, double lat, double speed, DateTime time, bool acc = true)
    {
        var url = Services.GetRequiredService<IConfiguration>()["Gps51:BaseUrl"];
        var report = new { deviceid = gpsNo, callat = lat, callon = lon, speed, updatetime = new DateTimeOffset(time).ToUnixTimeMilliseconds(), totaloil = 12.34, acc };
        (await Gps51.PostAsJsonAsync($"{url}/device/report", report)).EnsureSuccessStatusCode();
    }

    public async Task InDbAsync(Func<EarthworkDbContext, Task> action)
    {
        using var scope = Services.CreateScope();
        await action(scope.ServiceProvider.GetRequiredService<EarthworkDbContext>());
    }

    private static JsonSerializerOptions CreateJson()
    {
        var options = new JsonSerializerOptions(JsonSerializerDefaults.Web);
        ServiceHosting.Configure(options, null);
        return options;
    }
}

[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<AppFixture>
{
}
