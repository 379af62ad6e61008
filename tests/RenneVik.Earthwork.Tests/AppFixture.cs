using System.Net.Http.Json;
using System.Text.Json;

using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;

using RenneVik.Client;

namespace RenneVik.Earthwork.Tests;

/// <summary>
/// The program as it starts, on the test database that scripts/test.sh made empty. One host for
/// all tests; each test keeps to its own project id.
/// </summary>
public class AppFixture : WebApplicationFactory<Program>
{
    public static readonly JsonSerializerOptions Json = CreateJson();

    private static long _project = 1000;

    public long NewProject() => Interlocked.Increment(ref _project);

    /// <summary>
    /// The program's remote clients call this in-memory server.
    /// </summary>
    protected override void ConfigureWebHost(IWebHostBuilder builder)
        => builder.ConfigureServices(s => s.AddHttpClient(ClientRegistration.HttpClientName).ConfigurePrimaryHttpMessageHandler(() => Server.CreateHandler()));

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
